namespace App
{
    /// <summary>
    /// Each member is one distinct bit; all seven together equal 127.
    /// </summary>
    internal enum OptionBits : ushort
    {
        
        OptionOne = 1,
        
        OptionTwo = 2,
        
        OptionFour = 4,
        
        OptionEight = 8,
        
        OptionSixteen = 16,
        
        OptionThirtyTwo = 32,
        
        OptionSixtyFour = 64,
    }
}
