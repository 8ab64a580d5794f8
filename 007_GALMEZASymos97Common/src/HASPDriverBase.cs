/*
 * Holds what both HASP drivers share: the licence names, salt and clear prefix used to build
 * registration codes, the 16-byte 0xFF slot pattern, the rejected key ids, and the Local or
 * Network key type stored in the user registry. IsPermission answers licence checks through the
 * derived GetHaspString and caches a positive answer for one minute. Derived classes supply all
 * hardware access through the abstract members.
 */
using System;
using System.Collections.Generic;
using GALMEZA.Library;
using GALMEZA.Library.MyRegistry;

namespace GALMEZA.Symos97.Common
{
    internal abstract class HASPDriverBASE
    {
        public const int Address = 16;
        public const int Words = 10;
        protected const string KEY_SYMOS_2003 = "SYMOS97 04";
        protected const string KEY_SYMOS_2006 = "SYMOS 2006";
        const string _EMPTYString = "";
        const string _Salt = "SALT_PLACEHOLDER";

        bool _CacheRetValue = false;
        DateTime _CacheLastStamp = DateTime.MinValue;
        protected const string KEY_SYMOS_2013 = "SYMOS 2013";
        /// <summary>
        /// Built-in rejected key ids. The constructor appends the caller's ids to this list, so
        /// later changes to the caller's list have no effect here.
        /// </summary>
        List<int> _InvalidKeyColl = new List<int>(new int[] { 325095145, 915247339, 282539323, 983634889, 1085193180, 1759060614, 642431663, 2037969817 });
        protected const string CLEAR_PREFIX = "CLR";
        /// <summary>
        /// Fill pattern for an empty 16-byte slot. It is returned by reference through EMPTYArray,
        /// and the drivers only read it or copy it.
        /// </summary>
        readonly byte[] _EMPTYArray = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff };

        /// <summary>
        /// Adds each caller id not already present, then reads the saved key type name from the
        /// registry, with the current value Local as the default. Parsing ignores case. A missing,
        /// non-string or unknown value makes Enum.Parse fail and falls back to Local.
        /// </summary>
        public HASPDriverBASE(List<int> invalidKeys)
        {
            foreach (int item in invalidKeys)
            {
                if (!_InvalidKeyColl.Contains(item))
                {
                    _InvalidKeyColl.Add(item);
                }
            }

            string haspType = UserAppDataRegistry.GetValue(HASPTypeRegKey,
                Enum.GetName(typeof(LicenceManager.HASPTypeEnum), _HASPType)) as string;
            try
            {
                this._HASPType = (LicenceManager.HASPTypeEnum)Enum.Parse(typeof(LicenceManager.HASPTypeEnum), haspType, true);
            }
            catch
            {
                this._HASPType = LicenceManager.HASPTypeEnum.Local;
            }
        }

        public abstract string GetLicenceDescription();

        public abstract string SetLicenceCode(string registrationKey);

        public abstract int GetHaspId();

        public abstract string GetHaspString();

        public abstract byte[] GetHaspData();

        bool CacheRetValue
        {
            get { return _CacheRetValue; }
            set { _CacheRetValue = value; }
        }

        DateTime CacheLastStamp
        {
            get { return _CacheLastStamp; }
            set { _CacheLastStamp = value; }
        }

        public string SYMOSString
        {
            get { return KEY_SYMOS_2013; }
        }

        public string EMPTYString
        {
            get { return _EMPTYString; }
        }

        public byte[] EMPTYArray
        {
            get { return _EMPTYArray; }
        }

        public string Salt
        {
            get { return _Salt; }
        }

        public List<int> InvalidKeyColl
        {
            get { return _InvalidKeyColl; }
        }

        /// <summary>
        /// Recomputes when disableCache is set, when the stamp was never set, or when it is more
        /// than one minute old. Only SimulationProcessFull reads the key, passing when the stored
        /// string equals KEY_SYMOS_2013; edit and export always pass. The stamp moves only on a
        /// true result, so a false answer is rechecked on every call.
        /// </summary>
        public bool IsPermission(LicenceManager.ProcessTypeEnum activityType, bool disableCache)
        {
            bool tmpCache = true;
            bool retValue = true;
            //Usporime CPU
            if (disableCache || (CacheLastStamp.AddMinutes(1) < DateTime.Now || CacheLastStamp == DateTime.MinValue))
            {
                tmpCache = true;
            }
            else
            {
                tmpCache = false;
            }
            if (tmpCache)
            {
                retValue = false;
                switch (activityType)
                {
                    case LicenceManager.ProcessTypeEnum.SimulationProcessFull:
                        retValue = (this.GetHaspString() == SYMOSString);
                        break;
                    case LicenceManager.ProcessTypeEnum.EditProcess:
                        retValue = true;
                        break;
                    case LicenceManager.ProcessTypeEnum.ExportProcess:
                        retValue = true;
                        break;
                }
                if (retValue)
                {
                    CacheLastStamp = DateTime.Now;
                }
                CacheRetValue = retValue;
            }
            else
            {
                retValue = CacheRetValue;
            }
            return retValue;
        }

        LicenceManager.HASPTypeEnum _HASPType = LicenceManager.HASPTypeEnum.Local;
        const string HASPTypeRegKey = "HASPType";
        /// <summary>
        /// Setting a different type clears the cache so the next check reads the key again, and
        /// saves the type name to the registry. Setting the same value does nothing.
        /// </summary>
        public LicenceManager.HASPTypeEnum HASPType
        {
            get
            {
                 return this._HASPType;
            }
            set
            {
                if (this._HASPType != value)
                {
                    this._HASPType = value;
                    CacheLastStamp = DateTime.MinValue;
                    CacheRetValue = false;
                    UserAppDataRegistry.SetValue(HASPTypeRegKey, Enum.GetName(typeof(LicenceManager.HASPTypeEnum), this._HASPType));
                }
            }
        }
    }
}
