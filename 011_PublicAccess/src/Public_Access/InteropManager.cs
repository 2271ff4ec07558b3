/*
 * Takes XML request messages from a host, runs the requested handlers and returns one XML reply
 * string. ProcessRemoteMessage checks the executing module's signature, caching success in a
 * field, and checks the license on every call. It then parses the message and runs each Request
 * element's Command through one of two handler tables or the built-in "Test" command. All output
 * goes into one shared XmlResponse, which ends with a Result element. Handlers in the STA table
 * run on a new single-threaded-apartment thread that is joined before the next request. Other
 * handlers run on the caller's thread. Failures are shown in a message box and also written into
 * the reply.
 */
using PriviBex.Licensing;
using EDIGraphImportExport.Helpers;
using PriviBex.WPF.BitmapCropper.Model;
using PriviBex.WPF.BitmapCropper.View;
using PriviBex.WPF.BitmapCropper.ViewModel;
using LocalisedStrings;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace PriviBex.Public_Access
{
    public class InteropManager
    {
        /// <summary>
        /// Handler contract: read arguments from the request's Data node, write output elements
        /// into the shared response, and return false to leave out the final Result OK element.
        /// </summary>
        private delegate bool FunctionCalledRemotely(XmlNode dataNode, XmlResponse response);

        /// <summary>
        /// Builds one XML reply in memory. The Response root element is opened when the object is
        /// created and closed only by End, so every write must happen between the two.
        /// </summary>
        private class XmlResponse
        {
            private MemoryStream _ms;
            private XmlWriter _xmlWriter;

            public XmlResponse()
            {
                CreateWriter();
            }

            private void CreateWriter()
            {
                _ms = new MemoryStream();
                // UTF8Encoding(false, true) writes no byte order mark and throws on text it can't
                // encode, such as a lone surrogate. This is why the call to End in
                // ProcessRemoteMessage is wrapped in a try block.
                _xmlWriter = XmlWriter.Create(_ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false, true), Indent = true });

                _xmlWriter.WriteStartDocument();
                _xmlWriter.WriteStartElement("Response");
            }

            public XmlWriter GetWriter()
            {
                return _xmlWriter;
            }

            /// <summary>
            /// Closes the current writer and starts a new stream with a fresh Response element,
            /// which drops everything written so far.
            /// </summary>
            public void ResetWriter()
            {
                _xmlWriter.Close();
                CreateWriter();
            }

            public void WriteNode(string nodeName, string nodeData)
            {
                _xmlWriter.WriteElementString(nodeName, nodeData);
            }

            public void WriteResponseOkNode()
            {
                _xmlWriter.WriteElementString("Result", "OK");
            }

            public void WriteResponseCancelNode()
            {
                _xmlWriter.WriteElementString("Result", "Cancel");
            }

            /// <summary>
            /// An error reply carries two sibling elements: Result with the text Error, followed by
            /// Error holding the message.
            /// </summary>
            public void WriteResponseErrorNode(string msg)
            {
                _xmlWriter.WriteElementString("Result", "Error");
                _xmlWriter.WriteElementString("Error", msg);
            }

            // Returns the string content of the XML response
            public string End()
            {
                // Closes Response and then the document and writer, so End can run only once per
                // XmlResponse. Because no byte order mark was written, the decoded string has no
                // leading BOM character.
                _xmlWriter.WriteEndElement();
                _xmlWriter.WriteEndDocument();
                _xmlWriter.Flush();
                _xmlWriter.Close();

                return Encoding.UTF8.GetString(_ms.ToArray());
            }
        }

        /// <summary>
        /// Maps command names to handlers. Lookups are case-sensitive, and the table a name sits in
        /// decides which thread runs it.
        /// </summary>
        private readonly Dictionary<string, FunctionCalledRemotely> _remotelyCalledSameThreadFunctions = new Dictionary<string, FunctionCalledRemotely>();
        private readonly Dictionary<string, FunctionCalledRemotely> _remotelyCalledStaThreadFunctions = new Dictionary<string, FunctionCalledRemotely>();

        public InteropManager()
        {
            // SelectTags opens a WinForms dialog, so it is registered to run on its own STA
            // thread.
            _remotelyCalledStaThreadFunctions.Add("SelectTags", SelectTags);

            _remotelyCalledSameThreadFunctions.Add("CropBitmap", CropBitmap);
        }

        /// <summary>
        /// Set only after a check succeeds. Later calls skip the check, but a failed check is tried
        /// again on the next message.
        /// </summary>
        private bool _signatureVerified;
        private readonly Licensing.Licensing _licensing = new Licensing.Licensing();

        public string ProcessRemoteMessage(string xml)
        {
            Application.EnableVisualStyles();

            if (!_signatureVerified)
            {
                if (CertificateCheck.CheckExecutingModule())
                    _signatureVerified = true;
                else
                {
                    XmlResponse errorResponse = new XmlResponse();
                    errorResponse.WriteResponseErrorNode("Unsigned");
                    return errorResponse.End();
                }
            }

            // Unlike the signature, the license is checked again for every message.
            if (!_licensing.IsLicensed())
            {
                XmlResponse errorResponse = new XmlResponse();
                errorResponse.WriteResponseErrorNode("Unlicensed");
                return errorResponse.End();
            }

            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                xmlDoc.LoadXml(xml);
            }
            catch (Exception e)
            {
                MessageBox.Show($"ProcessRemoteMessage(): There was a problem: {e.Message} reading the xml: {xml}", "PriviBex.dll Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                XmlResponse errorResponse = new XmlResponse();
                errorResponse.WriteResponseErrorNode(e.Message);
                return errorResponse.End();
            }

            XmlResponse response = new XmlResponse();

            // The //Request path matches Request elements at any depth. If none exist, the loop
            // below never runs and the reply holds only Result OK.
            XmlNodeList requestNodeList = xmlDoc.SelectNodes("//Request");
            if (requestNodeList == null)
            {
                response.WriteResponseErrorNode("No Request node");
                return response.End();
            }

            bool allOk = true;

            // Declared outside the loop, so a Request with no Command element reuses the previous
            // request's command. If the first Request has none, "" matches no table and is not
            // "Test", so Unknown Command is thrown.
            string command = "";

            try
            {
                // The first exception stops the remaining requests. Elements that earlier requests
                // wrote stay in the reply ahead of the Error element.
                foreach (XmlNode requestNode in requestNodeList)
                {
                    XmlNode commandNode = requestNode.SelectSingleNode("Command");
                    if (commandNode != null)
                        command = commandNode.InnerText;

                    XmlNode dataNode = requestNode.SelectSingleNode("Data");

                    if (_remotelyCalledStaThreadFunctions.ContainsKey(command))
                    {
                        // We need a local copy of command to capture by the thread start lambda
                        string capturedCommand = command;

                        // An exception is caught inside the thread and rethrown here after Join,
                        // so the outer catch reports it. Left uncaught on the worker thread, it
                        // would end the process.
                        Exception threadException = null;

                        Thread t = new Thread(() =>
                        {
                            try
                            {
                                // The handler writes to response and allOk from the worker thread.
                                // The caller is blocked in Join meanwhile, so only one thread
                                // writes them at a time.
                                if (!_remotelyCalledStaThreadFunctions[capturedCommand].Invoke(dataNode, response))
                                {
                                    allOk = false;
                                }
                            }
                            catch (Exception ex)
                            {
                                threadException = ex;
                            }
                        });

                        // The apartment state has to be set before Start.
                        t.SetApartmentState(ApartmentState.STA);
                        t.Start();
                        t.Join();

                        if (threadException != null)
                            throw threadException;
                    }
                    else if (_remotelyCalledSameThreadFunctions.ContainsKey(command))
                    {
                        if (!_remotelyCalledSameThreadFunctions[command].Invoke(dataNode, response))
                        {
                            allOk = false;
                        }
                    }
                    else if (command == "Test")
                    {
                        response.WriteNode("Test", "Acknowledged");
                    }
                    else
                    {
                        // The outer catch turns this into a message box and an Error element.
                        throw new Exception("Unknown Command " + command);
                    }
                }
            }
            catch (Exception e)
            {
                allOk = false;

                // The text is a localised prefix, then " [command]" when a command is known, then
                // ": " and the exception message. For command CropBitmap with message "x", it is
                // the prefix followed by " [CropBitmap]: x".
                StringBuilder failMessage = new StringBuilder(StringLocaliser.GetString(LStr.StrZenberelDllError, "PriviBex.dll Error"));

                if (!string.IsNullOrEmpty(command))
                {
                    failMessage.Append(" [" + command + "]");
                }

                failMessage.Append(": " + e.Message);

                MessageBox.Show(failMessage.ToString(), StringLocaliser.GetString(LStr.StrZenberelDllErrorCaption, "PriviBex.dll Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                response.WriteResponseErrorNode(failMessage.ToString());
            }

            // A handler that returned false leaves no Result element here. For example, a
            // cancelled SelectTags gives a reply with no Result at all.
            if (allOk)
            {
                response.WriteResponseOkNode();
            }

            try
            {
                return response.End();
            }
            catch (Exception e)
            {
                MessageBox.Show($"ProcessRemoteMessage(): There was a problem: \"{e.Message}\" returning the response XML after processing command {command}", "PriviBex.dll Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reached only when End throws; the host then gets an empty string.
            return "";
        }

        /// <summary>
        /// On a confirmed selection, writes a Tags element containing AvailableTags and ActiveTags.
        /// On cancel it returns false and writes nothing.
        /// </summary>
        private static bool SelectTags(XmlNode dataNode, XmlResponse response)
        {
            string introText = dataNode.GetNodeText("Intro", "");
            bool allowCreate = dataNode.GetNodeBool("AllowCreate", false);

            // Missing coordinates give (0,0), which TagsHelper treats as "no centre given" and so
            // keeps the dialog's default placement.
            int centreX = dataNode.GetNodeInt("ParentCentreX", 0);
            int centreY = dataNode.GetNodeInt("ParentCentreY", 0);
            Point centre = new Point(centreX, centreY);

            XmlNode availableTags = dataNode.SelectSingleNode("AvailableTags");
            XmlNode preselectedTags = dataNode.SelectSingleNode("PreselectedTags");

            TagsHelper.AvailableAndActiveTags selectedTags = TagsHelper.SelectActiveTags(availableTags, preselectedTags, introText, allowCreate, centre);

            if (selectedTags == null)
            {
                return false;
            }

            XmlWriter writer = response.GetWriter();
            writer.WriteStartElement("Tags");

            selectedTags.WriteXml(writer);

            writer.WriteEndElement();

            return true;
        }

        /// <summary>
        /// Reads a GDI bitmap handle sent as hex text and four crop values that default to 0, then
        /// shows the cropper window modally. It returns true on both paths, so ProcessRemoteMessage
        /// appends Result OK after the four values on confirm, and after the Cancel element on
        /// cancel.
        /// </summary>
        private bool CropBitmap(XmlNode dataNode, XmlResponse response)
        {
            long gdiHandle = dataNode.GetNodeLongFromHex("GdiBitmapHandleHex", 0x00);

            int cropLeft = dataNode.GetNodeInt("CropLeft", 0);
            int cropTop = dataNode.GetNodeInt("CropTop", 0);
            int cropRight = dataNode.GetNodeInt("CropRight", 0);
            int cropBottom = dataNode.GetNodeInt("CropBottom", 0);

            var bmp = BitmapImageFromGdiHandle.CreateBitmapImageFromGdiHandle(gdiHandle);
            var cropData = new CropData(cropLeft, cropTop, cropRight, cropBottom);
            var imageAdapter = new ImageAdapter(bmp.Width, bmp.Height, bmp);

            var dlg = new BitmapCropperWindow();
            // The callback sets DialogResult to true before closing, which is what makes
            // ShowDialog return true below.
            var vm = new BitmapCropperViewModel(imageAdapter, 3.0, cropData, () =>
            {
                dlg.DialogResult = true;
                dlg.Close();
            });

            dlg.DataContext = vm;

            // ShowDialog returns a nullable bool, and closing the window any other way gives false
            // or null. Both are handled as cancel.
            var result = dlg.ShowDialog();
            if (result == true)
            {
                cropData = vm.GetCropData();

                response.WriteNode("CropLeft", cropData.CropLeft.ToString());
                response.WriteNode("CropTop", cropData.CropTop.ToString());
                response.WriteNode("CropRight", cropData.CropRight.ToString());
                response.WriteNode("CropBottom", cropData.CropBottom.ToString());
            }
            else
            {
                response.WriteResponseCancelNode();
            }

            return true;
        }

    }
}
