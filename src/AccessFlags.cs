namespace App
{
    /// <summary>
    /// Several names share 65536 or 131072, so comparisons cannot tell those aliases apart and
    /// ToString may return any of them.
    /// </summary>
    internal enum AccessFlags : uint
    {
        
        AccessOne = 1,
        
        AccessFour = 4,
        
        AccessEight = 8,
        
        AccessSixtyFourK = 65536,
        
        AccessOneTwentyEightK = 131072,
        
        AccessSixtyFourKAlt = 65536,
        
        AccessOneTwentyEightKAlt = 131072,
        
        AccessSixtyFourKExtra = 65536,
        
        AccessOneTwentyEightKExtra = 131072,
        
        AccessTwoFiftySixK = 262144,
        
        AccessSixtyFourKLast = 65536,
        
        AccessOneTwentyEightKLast = 131072,
    }
}
