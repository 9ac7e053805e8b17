namespace App
{
    /// <summary>
    /// The file records' long blob, laid out as LongBlobRecord.
    /// </summary>
    class AltLongBlobRecord : LongBlobRecord
    {
        public AltLongBlobRecord(TapeReader reader) : base(reader)
        {
        }
    }
}
