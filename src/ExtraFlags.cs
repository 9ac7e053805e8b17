namespace App
{
    /// <summary>
    /// Bits 16, 17 and 18 carry the same values as ExtendedFive through ExtendedSeven.
    /// </summary>
    internal enum ExtraFlags : uint
    {
        
        ExtraSixtyFourK = 65536,
        
        ExtraOneTwentyEightK = 131072,
        
        ExtraTwoFiftySixK = 262144,
    }
}
