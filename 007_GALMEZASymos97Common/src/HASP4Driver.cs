/*
 * Drives a classic HASP key through the Aladdin.Hasp.HaspKey.Hasp call. It reads the key id, reads
 * a 10-byte licence string from word address 16, and writes licence strings into one of three
 * 16-byte slots. Each hardware operation sits between NetHaspLogin and NetHaspLogout, which log in
 * on slot 1 only when the base HASPType is Network and otherwise succeed without touching the key.
 * ProgNum and GetHaspService switch the program number and service codes between local and network
 * forms. Outputs come back through object arguments that are unboxed after each call, and string
 * results double as error text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALMEZA.Library;
using System.Globalization;

namespace GALMEZA.Symos97.Common
{
    internal class HASP4Driver : HASPDriverBASE
    {
        /// <summary>
        /// _Addr1 and _Addr2 are passed unchanged as the two address arguments of every Hasp call
        /// in this class, including login and logout.
        /// </summary>
        const int _Addr1 = 17697;
        const int _Addr2 = 24640;
        /// <summary>
        /// 256 copies of the character 'þ'. SetHaspString recognises this exact string and writes
        /// 256 bytes of 0xFE over the memory instead of encoding text.
        /// </summary>
        readonly string CLEAR_ALL_STRING = new string('þ', 256);

        internal HASP4Driver(List<int> invalidKeys)
            : base(invalidKeys)
        {
        }

        /// <summary>
        /// Builds the two-line key number and key string description from GetHaspId and
        /// GetHaspString, each of which does its own login and logout. If either fails, the error
        /// text it left in its ref argument is returned instead.
        /// </summary>
        public override string GetLicenceDescription()
        {
            int hasp_ID = 0;
            string haspReadStatus = string.Empty;
            if ((hasp_ID = this.GetHaspId(ref haspReadStatus)) == -1)
            {
                return haspReadStatus;
            }

            string sHaspStr = string.Empty;
            if (this.GetHaspString(ref sHaspStr) == -1)
            {
                return sHaspStr;
            }

            return string.Format("Číslo klíče: {0}\nŘetězec klíče: {1}", hasp_ID, sHaspStr);
        }

        /// <summary>
        /// Accepts a code only if it equals the first 16 hex characters of the SHA-1 of one of six
        /// strings built from the key id. KEY_SYMOS_2003, _2006 or _2013 followed by the id and
        /// Salt selects writing that name. The same strings with CLEAR_PREFIX in front select
        /// writing the empty string to the same slot. The slots are byte offsets 0, 16 and 32.
        /// </summary>
        public override string SetLicenceCode(string registrationKey)
        {
            string errorInfo = string.Empty;
            // The id is formatted with the invariant culture so the hashed text does not depend on
            // regional settings. If the key cannot be read, the id is -1 and the codes are
            // computed from "-1".
            string password = this.GetHaspId(ref errorInfo).ToString(NumberFormatInfo.InvariantInfo);

            string sPassword = SimpleCrypto.String2SHA1HEX(KEY_SYMOS_2003 + password + Salt).Substring(0, 16);
            string sPassword2 = SimpleCrypto.String2SHA1HEX(KEY_SYMOS_2006 + password + Salt).Substring(0, 16);
            string sPassword3 = SimpleCrypto.String2SHA1HEX(KEY_SYMOS_2013 + password + Salt).Substring(0, 16);

            string cPassword = SimpleCrypto.String2SHA1HEX(CLEAR_PREFIX + KEY_SYMOS_2003 + password + Salt).Substring(0, 16);
            string cPassword2 = SimpleCrypto.String2SHA1HEX(CLEAR_PREFIX + KEY_SYMOS_2006 + password + Salt).Substring(0, 16);
            string cPassword3 = SimpleCrypto.String2SHA1HEX(CLEAR_PREFIX + KEY_SYMOS_2013 + password + Salt).Substring(0, 16);

            int writeOffset = 0;
            string newkey = null;
            // The checks run in this order and the first equal one wins; CompareTo is a
            // culture-sensitive comparison. A code matching none of the six returns the empty
            // string and nothing is written.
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
                // A clear code passes the empty string, so SetHaspString writes the 16-byte
                // EMPTYArray pattern of 0xFF bytes over the chosen slot.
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

            // After a successful write, errorInfo holds the ASCII text of the written buffer
            // unless logout replaced it with an error. A failed write returns the empty string,
            // the same value as a rejected code.
            if (this.SetHaspString(newkey, ref errorInfo, writeOffset) == -1)
            {
                return EMPTYString;
            }

            return errorInfo;
        }

        /// <summary>
        /// Public form that discards the status text; -1 means the id could not be read.
        /// </summary>
        public override int GetHaspId()
        {
            string readStatus = string.Empty;
            return GetHaspId(ref readStatus);
        }

        /// <summary>
        /// Returns the licence string, or the empty string on any read failure, so callers cannot
        /// tell an error from a blank slot.
        /// </summary>
        public override string GetHaspString()
        {
            string haspString = string.Empty;
            if (this.GetHaspString(ref haspString) == 0)
            {
                return haspString;
            }
            return string.Empty;
        }

        /// <summary>
        /// Program number argument for Hasp calls: 1 for a network key, 0 for a local one.
        /// </summary>
        int ProgNum
        {
            get
            {
                if (this.HASPType == LicenceManager.HASPTypeEnum.Network)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// For a network key, maps the id, read, write and hardware-info services to their _SCOPE
        /// variants. Any other service, and every service on a local key, is returned unchanged.
        /// </summary>
        Aladdin.Hasp.HaspService GetHaspService(Aladdin.Hasp.HaspService haspService)
        {
            if (this.HASPType == LicenceManager.HASPTypeEnum.Network)
            {
                switch (haspService)
                {
                    case Aladdin.Hasp.HaspService.HASP_ID:
                        return Aladdin.Hasp.HaspService.HASP_ID_SCOPE;
                    case Aladdin.Hasp.HaspService.HASP_READ:
                        return Aladdin.Hasp.HaspService.HASP_READ_SCOPE;
                    case Aladdin.Hasp.HaspService.HASP_WRITE:
                        return Aladdin.Hasp.HaspService.HASP_WRITE_SCOPE;
                    case Aladdin.Hasp.HaspService.HASP_HINFO:
                        return Aladdin.Hasp.HaspService.HASP_HINFO_SCOPE;
                    default:
                        return haspService;
                }
            }
            else
            {
                return haspService;
            }
        }

        bool IsHasp(ref string haspStatus)
        {
            int iProgNum = 300;
            bool attached = false;
            int n = 0;
            {
                int status = 0;
                object n_ = n;
                object status_ = status;
                if (this.NetHaspLogin(ref haspStatus))
                {
                    try
                    {
                        Aladdin.Hasp.HaspKey.Hasp(this.GetHaspService(Aladdin.Hasp.HaspService.HASP_HINFO), iProgNum, ProgNum, _Addr1, _Addr2, n_, null, status_, null);
                    }
                    catch (Exception)
                    {
                        status = 0;
                        haspStatus = Aladdin.Hasp.Helper.Item(status);
                    }
                    n = (int)n_;
                    status = (int)status_;
                    if (this.HASPType == LicenceManager.HASPTypeEnum.Network)
                    {
                        n = 1;
                    }
                    else if (status != 0)
                    {
                        haspStatus = "HASP Error: " + Aladdin.Hasp.Helper.Item(status);
                    }
                    else if (n == 0)
                    {
                        haspStatus = "No HASP found";
                    }
                    attached = (0 < n);
                    this.NetHaspLogout(ref haspStatus);
                }
            }

            return attached;
        }

        /// <summary>
        /// Reads the key id inside a login/logout pair and combines the two returned numbers as (id
        /// &lt;&lt; 16) + n; for example, id 2 and n 5 give 131077. A non-zero status leaves the
        /// result at -1 and puts the status text in haspStatus.
        /// </summary>
        int GetHaspId(ref string haspStatus)
        {
            int iProgNum = 300;

            int iHaspId = -1;

            int n = 0;
            int id = 0;

            {
                int status = 0;
                // The Hasp call reports its outputs through these object arguments, so results are
                // read back by unboxing them after the call, not from the local ints.
                object n_ = n;
                object id_ = id;
                object status_ = status;

                if (this.NetHaspLogin(ref haspStatus))
                {
                    try
                    {
                        Aladdin.Hasp.HaspKey.Hasp(this.GetHaspService(Aladdin.Hasp.HaspService.HASP_ID), iProgNum, ProgNum, _Addr1, _Addr2, n_, id_, status_, null);
                    }
                    catch (Exception)
                    {
                        status = 0;
                        haspStatus = Aladdin.Hasp.Helper.Item(status);
                    }

                    status = (int)status_;
                    if (status == 0)
                    {
                        n = (int)n_;

                        id = (int)id_;

                        iHaspId = (id << 16) + n;
                    }
                    else
                    {
                        haspStatus = Aladdin.Hasp.Helper.Item(status);
                    }

                    this.NetHaspLogout(ref haspStatus);
                }
            }
            // Runs on every id read, including -1, and wipes the whole key memory when the id is
            // on the invalid list.
            InvalidKeyTest(iHaspId);
            return iHaspId;
        }

        /// <summary>
        /// Reads Words (10) words from word address 16, which is byte offset 32, the slot
        /// SetLicenceCode fills with KEY_SYMOS_2013. Only the first 10 bytes of the 20-byte buffer
        /// are decoded as ASCII. Returns 0 with the text in haspStatus, or -1 with an error message
        /// there.
        /// </summary>
        int GetHaspString(ref string haspStatus)
        {
            int iHaspRetCode = -1;

            if (this.NetHaspLogin(ref haspStatus))
            {
                int iProgNum = 300;
                try
                {
                    {
                        int status = 0;
                        // The buffer is sized in bytes, two per word.
                        byte[] data = new byte[2 * Words];
                        object address = 16;
                        object words = Words;
                        object status_ = status;
                        Aladdin.Hasp.HaspKey.Hasp(this.GetHaspService(Aladdin.Hasp.HaspService.HASP_READ), iProgNum, ProgNum, _Addr1, _Addr2, address, words, status_, data);

                        status = (int)status_;
                        if (status != 0)
                        {
                            haspStatus = "Chyba v čtení bloku: " + Aladdin.Hasp.Helper.Item(status);
                            iHaspRetCode = -1;
                        }
                        else
                        {
                            haspStatus = UTF8Encoding.ASCII.GetString(data, 0, Words);
                            iHaspRetCode = 0;
                        }
                    }
                }
                catch (Exception ex)
                {
                    haspStatus = ex.Message;
                    iHaspRetCode = -1;
                }

                // Logout runs after both success and failure, and a logout error overwrites the
                // text read into haspStatus.
                this.NetHaspLogout(ref haspStatus);
            }

            return iHaspRetCode;
        }


        /// <summary>
        /// Reads 128 words, the full 256 bytes, from address 0. The status is never examined, so a
        /// login failure, status error or exception returns the array still filled with zeros.
        /// </summary>
        public override byte[] GetHaspData()
        {
            int address = 0;
            int words = 128;
            string haspStatus = string.Empty;

            byte[] data = new byte[2 * words];

            if (NetHaspLogin(ref haspStatus))
            {
                int iProgNum = 300;
                try
                {
                    int status = 0;
                    object address1 = address;
                    object word1 = words;
                    object status1 = status;

                    Aladdin.Hasp.HaspKey.Hasp(this.GetHaspService(Aladdin.Hasp.HaspService.HASP_READ), iProgNum, ProgNum, _Addr1, _Addr2, address1, word1, status1, data);
                }
                catch (Exception)
                {
                }

                this.NetHaspLogout(ref haspStatus);
            }

            return data;
        }

        /// <summary>
        /// Writes writeText at a byte address that is halved into a word address, so offsets 0, 16
        /// and 32 become words 0, 8 and 16. The buffer starts as a copy of the 16 bytes of 0xFF,
        /// and text of up to 16 characters is laid over its start. For example, "SYMOS 2013"
        /// becomes 10 ASCII bytes followed by six 0xFF bytes, written as 8 words.
        /// </summary>
        int SetHaspString(string writeText, ref string haspStatus, int address)
        {
            int iHaspRetCode = -1;
            int iProgNum = 300;

            if (this.NetHaspLogin(ref haspStatus))
            {
                try
                {
                    {
                        int status = 0;
                        var j = EMPTYArray.Length;
                        var Buffer = new byte[j];
                        // Copying keeps the shared EMPTYArray from being altered by GetBytes
                        // below.
                        EMPTYArray.CopyTo(Buffer, 0);
                        // CLEAR_ALL_STRING replaces the buffer with 256 bytes of 0xFE, written as
                        // 128 words from the given address.
                        if (writeText == CLEAR_ALL_STRING)
                        {
                            //ClearHASP 2 -> F E F E F E F E F E F E F E F E 
                            Buffer = Enumerable.Repeat((byte)0xFE, 256).ToArray();
                            j = 256;
                        }
                        else if (!string.IsNullOrEmpty(writeText))
                        {
                            // Longer text gets a new zero-filled buffer of exactly its own length
                            // in place of the 0xFF pattern.
                            if (writeText.Length > Buffer.Length)
                            {
                                j = writeText.Length;
                                Buffer = new byte[j];
                            }
                            UTF8Encoding.ASCII.GetBytes(writeText, 0, writeText.Length, Buffer, 0);
                        }
                        //else se provede vymazani ascii znaku
                        {
                            int num = j / 2;
                            object num2 = address / 2;
                            object num3 = num;
                            object status_ = status;

                            Aladdin.Hasp.HaspKey.Hasp(this.GetHaspService(Aladdin.Hasp.HaspService.HASP_WRITE), iProgNum, ProgNum, _Addr1, _Addr2, num2, num3, status_, Buffer);

                            status = (int)status_;
                            if (status != 0)
                            {
                                haspStatus = "Chyba v zápisu bloku: " + Aladdin.Hasp.Helper.Item(status);
                                iHaspRetCode = -1;
                            }
                            else
                            {
                                // On success, the status text is the whole buffer decoded as
                                // ASCII, which SetLicenceCode hands back to its caller.
                                haspStatus = UTF8Encoding.ASCII.GetString(Buffer);
                                iHaspRetCode = 0;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    haspStatus = ex.Message;
                    iHaspRetCode = -1;
                }
                this.NetHaspLogout(ref haspStatus);
            }

            return iHaspRetCode;
        }

        /// <summary>
        /// If the id is on the invalid list, overwrites the memory from address 0 with 256 bytes of
        /// 0xFE; the result of the write is ignored.
        /// </summary>
        void InvalidKeyTest(int key)
        {
            if (InvalidKeyColl.Contains(key))
            {
                string writeText = CLEAR_ALL_STRING;
                string readStatus = string.Empty;
                this.SetHaspString(writeText, ref readStatus, 0);
            }
        }

        /// <summary>
        /// A local key needs no session, so this returns true at once. For a network key it logs in
        /// on slot 1 and returns true only when the returned status is 0; otherwise it stores a
        /// "HASP Error" message.
        /// </summary>
        bool NetHaspLogin(ref string haspStatus)
        {
            if (this.HASPType == LicenceManager.HASPTypeEnum.Network)
            {
                int iProgNum = 300;
                int Slot = 1;
                int n = 0;

                object n_ = n;

                try
                {
                    Aladdin.Hasp.HaspKey.Hasp(Aladdin.Hasp.HaspService.HASP_LOGIN_SCOPE, iProgNum, Slot, _Addr1, _Addr2, null, null, n_, null);
                }
                catch (Exception)
                {
                    n = 0;
                    haspStatus = Aladdin.Hasp.Helper.Item(n);
                }

                n = (int)n_;
                if (n != 0)
                {
                    haspStatus = "HASP Error: " + Aladdin.Hasp.Helper.Item(n);
                }

                return n == 0;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Mirrors NetHaspLogin for the logout service with the same status handling. Callers
        /// ignore its return value, but its error text can overwrite haspStatus.
        /// </summary>
        bool NetHaspLogout(ref string haspStatus)
        {
            if (this.HASPType == LicenceManager.HASPTypeEnum.Network)
            {
                int iProgNum = 300;
                int slot = 1;

                int n = 0;

                object n_ = n;

                try
                {
                    Aladdin.Hasp.HaspKey.Hasp(Aladdin.Hasp.HaspService.HASP_LOGOUT_SCOPE, iProgNum, slot, _Addr1, _Addr2, null, null, n_, null);
                }
                catch (Exception)
                {
                    n = 0;
                    haspStatus = Aladdin.Hasp.Helper.Item(n);
                }
                n = (int)n_;
                if (n != 0)
                {
                    haspStatus = "HASP Error: " + Aladdin.Hasp.Helper.Item(n);
                }

                return n == 0;
            }
            else
            {
                return true;
            }
        }
    }
}
