namespace App
{
    /// <summary>
    /// Same six bit values as PermissionFlags, so a value cast between the two keeps its bits.
    /// </summary>
    internal enum MaskBits : uint
    {
        
        MaskOne = 1,
        
        MaskTwo = 2,
        
        MaskFour = 4,
        
        MaskEight = 8,
        
        MaskSixteen = 16,
        
        MaskThirtyTwo = 32,
    }
}
