/*
 * Holds the three paths the editor needs and opens Form1 as a modal dialog with them. LaunchTool
 * blocks until the dialog closes and returns its m_Modified flag: false after Cancel or Revert,
 * true when the dialog closed with changes still in place.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using Microsoft.Win32;
using TextureEdit;

namespace TextureEdit
    {
    public class LaunchTextureEdit
        {


        /// <summary>
        /// Copies the three paths from another instance.
        /// </summary>
        public LaunchTextureEdit(LaunchTextureEdit previousPerson)
            {
            this._editedTexturePath = previousPerson._editedTexturePath;
            this._saveAsPath = previousPerson._saveAsPath;
            this._helpPath = previousPerson._helpPath;
            }




        public LaunchTextureEdit(string originaltexturename, string saveaspath, string helpPath)
            {
            this._editedTexturePath = originaltexturename;
            this._saveAsPath = saveaspath;
            this._helpPath = helpPath;
            }
        private string _editedTexturePath;
        private string _saveAsPath;
        private string _helpPath;

        public bool LaunchTool()
            {
            Form1 Form1 = new Form1(_editedTexturePath, _saveAsPath, _helpPath);

            Form1.ShowDialog();
            return Form1.m_Modified;


            }
        }
    }
