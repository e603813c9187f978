/*
 * Runs a registered handler when this button receives a matching key, marking that key as handled.
 */
using System.Collections.Generic;

namespace System.Windows.Forms
{
    public class XButton : Button
    {
        /// <summary>
        /// Parallel lists: key i pairs with handler i; duplicate keys are kept, but only the first
        /// match fires.
        /// </summary>
        private List<Keys> ListaKeys = new List<Keys>();
        private List<KeyEventHandler> ListaKeyEventHandler = new List<KeyEventHandler>();

        public XButton()
        {
        }

        public void AddHandlerKey(Keys keyData, KeyEventHandler keyEventHandler)
        {
            ListaKeys.Add(keyData);
            ListaKeyEventHandler.Add(keyEventHandler);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            for (int i = 0; i < ListaKeys.Count; i++)
            {
                // Matching is exact, modifiers included, so Ctrl+S won't trigger a binding for S.
                if ((keyData == ListaKeys[i]) && (i < ListaKeyEventHandler.Count))
                {
                    ListaKeyEventHandler[i](this, new KeyEventArgs(keyData));
                    return true;
                }
            }
            // Unbound keys get normal Button processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
