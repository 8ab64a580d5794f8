/*
 * Static entry point for licence checks. It creates one HASP driver on first use, HaspSRMDriver in
 * a 64-bit process and HASP4Driver otherwise, and forwards key type, permission, description,
 * registration and id calls to it. SetInvalidKeys must run before the first such call, because the
 * driver copies the invalid id list only when it is created.
 */
using System;
using System.Collections.Generic;

namespace GALMEZA.Symos97.Common
{
    public class LicenceManager
    {
        /// <summary>
        /// Maximální počet referenčních bodů.
        /// </summary>
        public const int MaxReferencePointCount = 10;

        /// <summary>
        /// Maximální počet zdrojů znečištění.
        /// </summary>
        public const int MaxPollutionSourceCount = 5;

        static List<int> _InvalidKeys = new List<int>();
        /// <summary>
        /// Parses one id per line, skipping lines whose trimmed text starts with //, ; or #, and
        /// keeping the integer before the first tab, space, ;, / or #. For example, "12345 ; note"
        /// gives 12345 and "abc" is skipped. A null argument throws a NullReferenceException at
        /// Split.
        /// </summary>
        public static void SetInvalidKeys(string invalidKeys)
        {
            string[] keys = invalidKeys.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

            var keyColl = new List<int>(keys.Length);
            foreach (string key in keys)
            {
                if (! key.Trim().StartsWith("//")
                    && !key.Trim().StartsWith(";")
                    && !key.Trim().StartsWith("#"))
                {
                    string[] items = key.Split(new char[] { '\t', ' ', ';', '/', '#' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    int keyCode;
                    if (items.Length > 0 && Int32.TryParse(items[0], out keyCode))
                    {
                        keyColl.Add(keyCode);
                    }
                }
            }

            LicenceManager._InvalidKeys = keyColl;
        }

        static HASPDriverBASE _CurrentHASPDriver = null;
        /// <summary>
        /// Created on first access and kept for the life of the process, so the driver choice is
        /// fixed at that moment.
        /// </summary>
        static HASPDriverBASE HASPDriver
        {
            get
            {
                if (_CurrentHASPDriver == null)
                {
                    if (HaspSRMDriver.IsCorrectDriver)
                    {
                        _CurrentHASPDriver = new HaspSRMDriver(_InvalidKeys);
                    }
                    else
                    {
                        _CurrentHASPDriver = new HASP4Driver(_InvalidKeys);
                    }
                }
                return _CurrentHASPDriver;
            }
        }

        public enum HASPTypeEnum
        {
            Local,
            Network
        }

        /// <summary>
        /// Reads and writes the driver's key type, so setting it here also persists the type and
        /// clears the permission cache.
        /// </summary>
        public static HASPTypeEnum HASPType
        {
            get
            {
                return HASPDriver.HASPType;
            }
            set
            {
                HASPDriver.HASPType = value;
            }
        }

        public enum ProcessTypeEnum
        {
            SimulationProcessFull,
            EditProcess,
            ExportProcess
        }

        /// <summary>
        /// Uses the one-minute cache.
        /// </summary>
        public static bool IsPermission(ProcessTypeEnum activityType)
        {
            return IsPermission(activityType, false);
        }

        public static bool IsPermission(ProcessTypeEnum activityType, bool disableCache)
        {
            return HASPDriver.IsPermission(activityType, disableCache);
        }

        public static string GetLicenceDescription()
        {
            return HASPDriver.GetLicenceDescription();
        }

        public static string SetLicenceCode(string registrationKey)
        {
            return HASPDriver.SetLicenceCode(registrationKey);
        }

        public static int GetHaspId()
        {
            return HASPDriver.GetHaspId();
        }
    }
    public class LicenceException : System.Exception
    {
        public LicenceException(string message)
            : base(message)
        {
        }
    }
}
