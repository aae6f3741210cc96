/*
 * How a driver update is delivered: Dup, zip pack or INF file.
 */
namespace Torritix.GUI.Core.Constants
{
    public enum DriverUpdateType
    {
        Dup, //Name it Dup type as from server ApplyUpdates will have this type
        ZipPack,
        InfFile,
    }
}
