/*
 * Base controller that raises its Close event when a subclass calls OnClose.
 */
using System;

namespace Postcard.Mobile.Client.Core.CrossControllers
{
    public class BaseCrossController
    {
        public event EventHandler Close;

        protected virtual void OnClose()
        {
            Close?.Invoke(this, EventArgs.Empty);
        }
    }
}
