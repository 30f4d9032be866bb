/*
 * Wraps a native label window class, WC_OCLABEL, and pushes its caption and alignment to that
 * window as messages. Both values are sent when the handle is created, and again whenever Text or
 * TextAlign is set to a different value. The native side never writes state back, so the managed
 * properties stay the only copy. The default colour is black.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Calleno.OpenCNC.Forms
{
    public class OCLabel : Control
    {
        private const int OCLBM_PUTCAPTION      = 1528;
        private const int OCLBM_PUTALIGNMENT    = 1529;
        private ContentAlignment m_TextAlign    = ContentAlignment.TopLeft;

        #region Constructor
        public OCLabel() : base("WC_OCLABEL")
        {
            ForeColor = Color.Black;
        }
        #endregion

        #region Control Overrides
        /// <summary>
        /// Re-sends the caption and alignment once the handle exists, so values assigned before
        /// creation reach the native window.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            Msg_PutString(OCLBM_PUTCAPTION, base.Text);
            syncTextAlign();
        }

        /// <summary>
        /// Every window event from the native side is ignored.
        /// </summary>
        protected override void OnWindowEvent(uint Id, IntPtr Param)
        {
            return;
        }

        public override Color ForeColor
        {
            get{ return base.ForeColor; }
            set{ base.ForeColor = value; }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                // Skips assigning an equal caption, so no redundant message is sent.
                if (base.Text == value)
                    return;

                base.Text = value;
                Msg_PutString(OCLBM_PUTCAPTION, base.Text);
            }
        }

        #endregion

        #region Property of OCLabel
        public ContentAlignment TextAlign
        {
            get { return m_TextAlign; }
            set
            {
                if (m_TextAlign == value)
                    return;

                m_TextAlign = value;
                syncTextAlign();
            }
        }

        private void syncTextAlign()
        {
            // Maps the alignment to a native code: TopLeft sends 0, TopRight sends 1 and TopCenter
            // sends 2. Any other alignment sends nothing, and the window keeps its previous
            // alignment.
            switch (m_TextAlign)
            {
                case ContentAlignment.TopLeft:
                    Msg_PutInt32(OCLBM_PUTALIGNMENT, 0);
                    break;
                case ContentAlignment.TopRight:
                    Msg_PutInt32(OCLBM_PUTALIGNMENT, 1);
                    break;
                case ContentAlignment.TopCenter:
                    Msg_PutInt32(OCLBM_PUTALIGNMENT, 2);
                    break;
            }
        }

        #endregion
    }
}
