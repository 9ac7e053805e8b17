namespace App
{
    /// <summary>
    /// Zero is LevelZero, so an unset LevelKind reads as LevelZero.
    /// </summary>
    internal enum LevelKind : ushort
    {
        
        LevelZero = 0,
        
        LevelOne = 1,
        
        LevelTwo = 2,
    }
}
