/*
 * SMBIOS chassis codes; a member without a value takes the previous one plus one, so
 * LowProfileDesktop is 4 and Tower through HandHeld are 7 to 11.
 */
namespace Torritix.GUI.Core.Constants
{
    /// <summary>
    /// From OMSA Device Information.Agent Chassis 
    /// https://fedoraproject.org/wiki/Features/SMBIOS_Information
    /// </summary>
    public enum SystemChassisType
    {
        None,
        Desktop = 3,
        LowProfileDesktop,
        MiniTower = 6,
        Tower,
        Portable,
        Laptop,
        Notebook,
        HandHeld, //11 - Used by Tablets
        AllInOne = 13,
        SpaceSaving = 15,
    }
}
