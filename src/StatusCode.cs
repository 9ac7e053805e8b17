namespace App
{
    /// <summary>
    /// No member is zero, so a default StatusCode matches no named value.
    /// </summary>
    internal enum StatusCode : byte
    {
        
        StatusOne = 1,
        
        StatusThirteen = 13,
        
        StatusFourteen = 14,
        
        StatusTwentyFour = 24,
        
        StatusTwentyFive = 25,
        
        StatusTwentySix = 26,
        
        StatusTwentySeven = 27,
        
        StatusTwentyEight = 28,
    }
}
