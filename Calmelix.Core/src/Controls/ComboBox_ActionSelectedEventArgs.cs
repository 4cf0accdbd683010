/*
 * Carries one object value for an action-selected event; the constructor stores it once and
 * ActionSelectedValue exposes it read-only, with no setter.
 */
using System;

namespace Calmelix.Core.Controls
{
    public class ComboBox_ActionSelectedEventArgs : EventArgs
    {
        private object actionSelectedValue;

        public ComboBox_ActionSelectedEventArgs(object _actionSelectedValue)
            : base()
        {
            actionSelectedValue = _actionSelectedValue;
        }

        public object ActionSelectedValue
        {
            get
            {
                return actionSelectedValue;
            }
        }
    }
}
