/*
 * Derives config and image paths from Root, which is taken from the current directory at type
 * initialization and can be reassigned.
 */
namespace ZenreVex.Config
{
    public class Directories
    {
        public static string Root = System.Environment.CurrentDirectory;

        public static string Config => Root + "\\Config";

        public static string Images => Config + "\\Images";
    }
}
