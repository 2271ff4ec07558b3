// Stands in for ArtiCAD's OpenGL unit previewer (OpenGlPreviewerControl and OpenGlPreviewerInterop), the
// 3D view in which ArtiCAD renders the unit being edited. No renderer is here: the control is a plain panel
// that says so, and keeps the scene state its host sets.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CatalogueBasedPricing.UserInterface.CustomControls
{
    public class OpenGlPreviewerInterop
    {
        public Action<string> OnSuddenDeath { get; }

        public OpenGlPreviewerInterop(Action<string> onSuddenDeath)
        {
            OnSuddenDeath = onSuddenDeath;
        }
    }

    public class OpenGlPreviewerControl : UserControl
    {
        private OpenGlPreviewerInterop _interop;
        private bool _sceneCleared = true;

        public bool IsInitialised => _interop != null;

        public OpenGlPreviewerControl()
        {
            BackColor = Color.Black;
            ForeColor = Color.Gainsboro;
        }

        public void Init(OpenGlPreviewerInterop interop)
        {
            _interop = interop;
            Invalidate();
        }

        public void ClearOpenGlPreviewScene()
        {
            _sceneCleared = true;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var text = _interop == null ? "3D preview: waiting for ArtiCAD" : "3D preview: no renderer in this installation";
            TextRenderer.DrawText(e.Graphics, text, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
