/*
 * Drives a HASP key through the Aladdin.HASP Hasp API in classic-feature mode, treating its
 * default file as a 256-byte memory image. Each public method logs in with VendorCode, works on
 * the file and logs out in a finally block. Exceptions become -1, null, empty or zeroed results.
 * The licence string is the 10 bytes at offset 32. A write replaces a 16-byte slot by reading the
 * whole image, patching it and writing all 256 bytes back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GALMEZA.Library;
using Aladdin.HASP;
using System.Xml;
using System.Globalization;

namespace GALMEZA.Symos97.Common
{
    internal class HaspSRMDriver : HASPDriverBASE
    {
        /// <summary>
        /// Passed to every Login call in this class.
        /// </summary>
        const string VendorCode = "VENDOR_CODE_PLACEHOLDER";
        /// <summary>
        /// Each call makes a new Hasp object for the default program-number feature with the
        /// Classic option set.
        /// </summary>
        static Hasp GetHASP()
        {
            HaspFeature f = HaspFeature.ProgNumDefault;
            f.SetOptions(FeatureOptions.Classic, FeatureOptions.None);
            return new Hasp(f);
        }

        /// <summary>
        /// True only in a 64-bit process, where the pointer size is 8; LicenceManager uses this to
        /// choose this driver over HASP4Driver.
        /// </summary>
        public static bool IsCorrectDriver
        {
            get
            {
                switch (IntPtr.Size)
                {
                    case 4:
                        return false;
                    case 8:
                        return true;
                    default:
                        return false;
                }
            }
        }

        internal HaspSRMDriver(List<int> invalidKeys)
            : base(invalidKeys)
        { }

        /// <summary>
        /// Returns the empty string when login fails or any exception is thrown.
        /// </summary>
        public override string GetHaspString()
        {
            string haspString = string.Empty;
            Hasp hasp = null;
            try
            {
                hasp = GetHASP();
                if (hasp.Login(VendorCode) == HaspStatus.StatusOk)
                {
                    haspString = this.GetHaspString(hasp);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (hasp != null) hasp.Logout();
            }

            return haspString;
        }

        /// <summary>
        /// Returns the 256-byte image, or an empty array when login fails or an exception is
        /// thrown.
        /// </summary>
        public override byte[] GetHaspData()
        {
            Hasp hasp = null;
            byte[] data;
            try
            {
                hasp = GetHASP();
                if (hasp.Login(VendorCode) == HaspStatus.StatusOk)
                {
                    data = this.GetHaspData(hasp.GetFile());
                    
                }
                else
                {
                    data = new byte[0];
                }
            }
            catch (Exception)
            {
                data = new byte[0];
            }
            finally
            {
                if (hasp != null) hasp.Logout();
            }
            return data;
        }

        /// <summary>
        /// A failed read returns 256 zero bytes instead of reporting an error.
        /// </summary>
        byte[] GetHaspData(HaspFile haspFile)
        {
            int size = 256;
            byte[] data = new byte[size];
            if (haspFile.Read(data, 0, size) == HaspStatus.StatusOk) 
            {
                return data;
            }
            else
            {
                return new byte[size];
            }
        }

        /// <summary>
        /// Takes the 10 characters at byte offset 32, the slot that SetLicenceCode fills for
        /// KEY_SYMOS_2013 and that IsPermission compares with SYMOSString.
        /// </summary>
        string GetHaspString(Hasp hasp)
        {
            byte[] data = GetHaspData(hasp.GetFile());
            return UTF8Encoding.ASCII.GetString(data).Substring(32, 10);
        }

        /// <summary>
        /// Unlike HASP4Driver, the address is a byte offset used directly. The slot is first reset
        /// to 16 bytes of 0xFF, then the text bytes are copied over its start, so a 10-character
        /// name leaves six 0xFF bytes after it and empty text leaves the slot all 0xFF. Does
        /// nothing unless the session is logged in.
        /// </summary>
        void SetHaspString(Hasp hasp, string text, int address)
        {
            if (hasp.IsLoggedIn())
            {
                byte[] data = GetHaspData(hasp.GetFile());
                byte[] textBuffer;
                if (string.IsNullOrEmpty(text))
                {
                    textBuffer = this.EMPTYArray;
                }
                else
                {
                    textBuffer = UTF8Encoding.ASCII.GetBytes(text);
                }

                Array.Copy(this.EMPTYArray, 0, data, address, this.EMPTYArray.Length);

                Array.Copy(textBuffer, 0, data, address, textBuffer.Length);

                // The whole image is written back, so bytes outside the slot keep the values just
                // read.
                hasp.GetFile().Write(data, 0, data.Length);
            }
        }

        void InvalidKeyTest(Hasp hasp, int key)
        {
            if (InvalidKeyColl.Contains(key))
            {
                ClearHASP(hasp);
            }
        }

        /// <summary>
        /// Overwrites all 256 bytes with 0xFE while logged in.
        /// </summary>
        void ClearHASP(Hasp hasp)
        {
            if (hasp.IsLoggedIn())
            {
                System.Collections.Generic.List<byte> l = new System.Collections.Generic.List<byte>();
                for (int i = 0; i < 256; i++)
                {
                    l.Add(0xfe);
                }
                byte[] data = l.ToArray();
                hasp.GetFile().Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Reads the id in its own session first, then logs in again to read the string. On failure
        /// it returns the login status name or the exception message.
        /// </summary>
        public override string GetLicenceDescription()
        {
            Hasp hasp = null;
            int key = this.GetHaspId();
            try
            {
                hasp = GetHASP();
                HaspStatus status = hasp.Login(VendorCode);
                if (status == HaspStatus.StatusOk)
                {
                    string haspString = GetHaspString(hasp);

                    return string.Format("Číslo klíče: {0}\nŘetězec klíče: {1}", key, haspString);
                }
                else
                {
                    return status.ToString();
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            finally
            {
                if (hasp != null) hasp.Logout();
            }

        }

        /// <summary>
        /// Uses the same six-code matching as HASP4Driver, with codes built from the decimal id and
        /// Salt. Returns the login status name after a write, the empty string for an unmatched
        /// code, and null when no key is found, login fails or anything throws. The result of the
        /// write itself is not checked.
        /// </summary>
        public override string SetLicenceCode(string registrationKey)
        {
            Hasp hasp = null;
            try
            {
                int key = GetHaspId();
                if (key == -1) throw new Exception("HASP not found.");

                hasp = GetHASP();
                HaspStatus status = hasp.Login(VendorCode);
                if (status == HaspStatus.StatusOk)
                {
                    string password = key.ToString(NumberFormatInfo.InvariantInfo);

                    string sPassword = SimpleCrypto.String2SHA1HEX(KEY_SYMOS_2003 + password + Salt).Substring(0, 16);
                    string sPassword2 = SimpleCrypto.String2SHA1HEX(KEY_SYMOS_2006 + password + Salt).Substring(0, 16);
                    string sPassword3 = SimpleCrypto.String2SHA1HEX(KEY_SYMOS_2013 + password + Salt).Substring(0, 16);

                    string cPassword = SimpleCrypto.String2SHA1HEX(CLEAR_PREFIX + KEY_SYMOS_2003 + password + Salt).Substring(0, 16);
                    string cPassword2 = SimpleCrypto.String2SHA1HEX(CLEAR_PREFIX + KEY_SYMOS_2006 + password + Salt).Substring(0, 16);
                    string cPassword3 = SimpleCrypto.String2SHA1HEX(CLEAR_PREFIX + KEY_SYMOS_2013 + password + Salt).Substring(0, 16);

                    int writeOffset = 0;
                    string newkey = null;
                    if (sPassword.CompareTo(registrationKey) == 0)
                    {
                        writeOffset = 0;
                        newkey = KEY_SYMOS_2003;
                    }
                    else if (sPassword2.CompareTo(registrationKey) == 0)
                    {
                        writeOffset = 16;
                        newkey = KEY_SYMOS_2006;
                    }
                    else if (sPassword3.CompareTo(registrationKey) == 0)
                    {
                        writeOffset = 32;
                        newkey = KEY_SYMOS_2013;
                    }
                    else if (cPassword.CompareTo(registrationKey) == 0)
                    {
                        writeOffset = 0;
                        newkey = EMPTYString;
                    }
                    else if (cPassword2.CompareTo(registrationKey) == 0)
                    {
                        writeOffset = 16;
                        newkey = EMPTYString;
                    }
                    else if (cPassword3.CompareTo(registrationKey) == 0)
                    {
                        writeOffset = 32;
                        newkey = EMPTYString;
                    }
                    else
                    {
                        return EMPTYString;
                    }

                    this.SetHaspString(hasp, newkey, writeOffset);
                    return status.ToString();
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (hasp != null) hasp.Logout();
            }

        }

        /// <summary>
        /// Reads the haspid element from the session's key info XML. Non-integer text makes
        /// TryParse leave 0, and any exception gives -1. The invalid key check runs inside the same
        /// session, before logout.
        /// </summary>
        public override int GetHaspId()
        {
            int retVal = -1;
            Hasp hasp = null;
            try
            {
                hasp = GetHASP();
                if (hasp.Login(VendorCode) == HaspStatus.StatusOk)
                {
                    string keyInfoXML = string.Empty;
                    hasp.GetSessionInfo(Hasp.KeyInfo, ref keyInfoXML);
                    XmlDocument xmlKeyInfo = new XmlDocument();
                    xmlKeyInfo.LoadXml(keyInfoXML);
                    int.TryParse(xmlKeyInfo.DocumentElement.SelectSingleNode("keyspec/hasp/haspid").InnerText, out retVal);

                    InvalidKeyTest(hasp, retVal);
                }
            }
            catch (Exception)
            {
                retVal = -1;
            }
            finally
            {
                if (hasp != null) hasp.Logout();
            }

            return retVal;
        }
    }
}
