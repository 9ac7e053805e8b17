namespace App
{
    /// <summary>
    /// Four distinct low bits; OR-ing all of them gives 15.
    /// </summary>
    internal enum FeatureFlags : ushort
    {
        
        FeatureOne = 1,
        
        FeatureTwo = 2,
        
        FeatureFour = 4,
        
        FeatureEight = 8,
    }
}
