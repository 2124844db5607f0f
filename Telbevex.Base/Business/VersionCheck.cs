/*
 * Compares an app version with a minimum version one dot-separated segment at a time and records
 * the outcome and a message; all the work runs in the constructor.
 */
using System;
using System.Linq;

namespace Telbevex.Base.Business
{
    public class VersionCheck
    {
        public string? AppVersion { get; set; }
        public string? MinVersion { get; set; }
        public string? ResultMessage { get; set; }
        public CheckResult ResultValue { get; set; }

        public enum CheckResult
        {
            None = 0,
            Valid = 1,
            UnableToCompare = 2,
            InvalidMajor = 3,
            InvalidMinor = 4
        }

        public VersionCheck(string minVersion, string appVersion)
        {
            try
            {
                AppVersion = appVersion;
                MinVersion = minVersion;
                var minBits = minVersion.Split(".").ToList();
                var appBits = appVersion.Split(".").ToList();
                // Segment counts must match, so "1.2" against "1.2.0" gives UnableToCompare
                // instead of being padded.
                if (minBits.Count == 0 || minBits.Count != appBits.Count)
                {
                    ResultMessage = $"Count mismatch {minBits.Count} vs {appBits.Count}.";
                    ResultValue = CheckResult.UnableToCompare;
                    return;
                }
                for (int x = 0; x < minBits.Count; x++)
                {
                    // A segment that is not an integer fails TryParse and compares as 0.
                    int.TryParse(appBits[x], out var offerBit);
                    int.TryParse(minBits[x], out var minBit);
                    // The first higher segment settles the result as valid, so "3.0" passes a
                    // minimum of "2.9"; equal segments move on to the next one.
                    if (offerBit > minBit)
                        break;
                    if (offerBit < minBit)
                    {
                        ResultMessage = "Update required.";
                        // Only a lower first segment counts as major: minimum "2.5.0" with app
                        // "2.4.9" gives InvalidMinor at the second segment.
                        if (x == 0)
                            ResultValue = CheckResult.InvalidMajor;
                        else
                            ResultValue = CheckResult.InvalidMinor;
                        return;
                    }
                }
                ResultMessage = "Version check successful.";
                ResultValue = CheckResult.Valid;
            }
            catch (Exception ex)
            {
                // Null arguments make Split throw, and that ends here as UnableToCompare.
                ResultMessage = "Version check exception. " + ex.Message;
                ResultValue = CheckResult.UnableToCompare;
            }
        }
    }
}
