namespace App
{
    /// <summary>
    /// Six distinct bits; all combined equal 63.
    /// </summary>
    internal enum PermissionFlags : uint
    {
        
        PermissionOne = 1,
        
        PermissionTwo = 2,
        
        PermissionFour = 4,
        
        PermissionEight = 8,
        
        PermissionSixteen = 16,
        
        PermissionThirtyTwo = 32,
    }
}
