namespace App
{
    /// <summary>
    /// Zero is StepIdle, so an unset StepState reads as idle.
    /// </summary>
    internal enum StepState
    {
        
        StepIdle = 0,
        
        StepStarted = 1,
        
        StepRunning = 2,
        
        StepPaused = 3,
        
        StepDone = 4,
    }
}
