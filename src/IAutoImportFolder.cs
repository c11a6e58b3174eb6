/*
 * Declares no members, so implementing it requires nothing.
 */
namespace Launcher
{
    public interface IAutoImportFolder
    {
    }
}
