// Stands in for ArtiCAD's materials library (Materials Library.dll, Materials_Library.MaterialsInteropManager):
// the materials, textures and their prices that ArtiCAD and the pricing library ask it about through XML messages.
// No licence for it exists here, so it answers a licence test as unlicensed.
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Materials_Library
{
    public class MaterialsInteropManager
    {
        public string SystemFolderPath { get; private set; }
        public string WorkingRoomPath { get; private set; }
        public string TexturesFolderName { get; private set; }
        public string UserName { get; private set; }
        public string DefaultSelectionsFilePath { get; private set; }
        public string UserSelectionsFilePath { get; private set; }
        public string CustomLibraryFilePath { get; private set; }
        public string ShdFolderPath { get; private set; }

        public void Init(string systemFolderPath, string workingRoomPath, string texturesFolderName, string userName,
            string defaultSelectionsFilePath, string userSelectionsFilePath, string customLibraryFilePath, string shdFolderPath,
            bool readOnly, List<string> unknownElementNames)
        {
            SystemFolderPath = systemFolderPath;
            WorkingRoomPath = workingRoomPath;
            TexturesFolderName = texturesFolderName;
            UserName = userName;
            DefaultSelectionsFilePath = defaultSelectionsFilePath;
            UserSelectionsFilePath = userSelectionsFilePath;
            CustomLibraryFilePath = customLibraryFilePath;
            ShdFolderPath = shdFolderPath;
            foreach (var path in new[] { defaultSelectionsFilePath, userSelectionsFilePath, customLibraryFilePath })
                if (!string.IsNullOrEmpty(path) && !File.Exists(path))
                    unknownElementNames?.Add(Path.GetFileName(path));
        }

        /// <summary>
        /// Answers a request of the form &lt;Request&gt;&lt;Command&gt;…&lt;/Command&gt;…&lt;/Request&gt;.
        /// </summary>
        public string ProcessRemoteMessage(string request)
        {
            string command;
            try
            {
                var document = new XmlDocument();
                document.LoadXml(request);
                command = document.SelectSingleNode("/Request/Command")?.InnerText ?? "";
            }
            catch (XmlException exception)
            {
                return "<Response><Error>" + System.Security.SecurityElement.Escape(exception.Message) + "</Error></Response>";
            }
            if (command == "Test")
                return "<Response><Status>Unlicensed</Status></Response>";
            return "<Response><Error>Unknown command " + System.Security.SecurityElement.Escape(command) + "</Error></Response>";
        }
    }
}
