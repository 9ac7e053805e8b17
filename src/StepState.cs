namespace App
{
    /// <summary>
    /// Zero is None, so an unset StepState reads as None.
    /// </summary>
    internal enum StepState
    {
        
        None = 0,
        
        Session = 1,
        
        Volume = 2,
        
        Folder = 3,
        
        File = 4,
    }
}
