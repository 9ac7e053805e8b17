namespace App
{
    /// <summary>
    /// Base of every record payload. TapeReader.ReadBlock builds it empty when the record's
    /// TypeCode and Width select no payload class.
    /// </summary>
    class RecordBase
    {
    }
}
