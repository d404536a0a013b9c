/*
 * Command names, with None first and so the default value 0.
 */
namespace BrilaTor.Enums
{
    public enum eEsuPlatform2Commands
    {
        None,
        Set,
        QueryObjects,
        Create,
        Request,
        Release,
        Help
    }
}
