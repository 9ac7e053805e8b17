namespace App
{
    /// <summary>
    /// Member values are the raw 32-bit tags themselves, so renumbering any member changes which
    /// tags match.
    /// </summary>
    internal enum MarkerKind : uint
    {
        
        MarkerFirst = 1162887508,
        
        MarkerSecond = 1413829459,
        
        MarkerThird = 1112297302,
        
        MarkerFourth = 1112688964,
        
        MarkerFifth = 1162627398,
        
        MarkerSixth = 1279870531,
        
        MarkerSeventh = 1112560453,
        
        MarkerEighth = 1413829445,
        
        MarkerNinth = 1297370949,
        
        MarkerTenth = 1112360531,
    }
}
