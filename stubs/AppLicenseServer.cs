// STAND-IN for the maker's licence server, which can't be reached from here. It is not the real
// check: it always refuses, hands back no licence values, and no key, setting or date changes that.
using System;

namespace RelaxWithCoolEffects
{
    public class AppLicenseServer
    {
        /// <summary>
        /// Asks the licence server about the key; true only when it accepts it, with the primary
        /// value and the licence type it gives. This stand-in always answers no.
        /// </summary>
        public bool CheckLicenseKey(string licenseKey, out string primaryA, out string licenseType)
        {
            primaryA = String.Empty;
            licenseType = String.Empty;
            return false;
        }
    }
}
