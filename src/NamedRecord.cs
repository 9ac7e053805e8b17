namespace App
{
    class NamedRecord : RecordBase
    {
        ushort length;
        string name;
        public NamedRecord(TapeReader reader)
        {
            length = reader.ReadUInt16();
            name = reader.ReadString(length, ResultCode.Ascii);
        }
    }
}
