namespace App
{
    /// <summary>
    /// Each member is a distinct single bit, so members can be OR-combined without overlap.
    /// </summary>
    internal enum ExtendedFlags : uint
    {
        
        ExtendedOne = 256,
        
        ExtendedTwo = 512,
        
        ExtendedThree = 1024,
        
        ExtendedFour = 2048,
        
        ExtendedFive = 65536,
        
        ExtendedSix = 131072,
        
        ExtendedSeven = 262144,
    }
}
