namespace App
{
    /// <summary>
    /// Byte-backed; a default ResultCode equals ResultZero.
    /// </summary>
    internal enum ResultCode : byte
    {
        
        ResultZero = 0,
        
        ResultOne = 1,
        
        ResultTwo = 2,
    }
}
