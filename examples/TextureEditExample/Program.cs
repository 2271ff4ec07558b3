using System;
using TextureEdit;

// The caller's part: opens the Modify Texture dialog on an image and saves the edit to another path.
// usage: TextureEditExample <image> <save-as path>
static class Program
{
    [STAThread]
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("usage: TextureEditExample <image> <save-as path>");
            return 1;
        }
        bool modified = new LaunchTextureEdit(args[0], args[1], "").LaunchTool();
        Console.WriteLine(modified ? "saved " + args[1] : "not modified");
        return 0;
    }
}
