/*
 * Internal interface declaring a single parameterless void method, LaunchTextureEdit.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;








namespace TextureEdit
    {
    interface ITextureEditLauncher
        {

        void LaunchTextureEdit();




        }
    }
