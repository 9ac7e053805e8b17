namespace App
{
    /// <summary>
    /// Byte-backed; a default ResultCode equals None.
    /// </summary>
    internal enum ResultCode : byte
    {
        
        None = 0,
        
        Ascii = 1,
        
        Unicode = 2,
    }
}
