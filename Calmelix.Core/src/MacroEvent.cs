/*
 * One recorded macro step: its event type, its arguments, the delay since the previous step and
 * the title of the active form. The three-argument constructor reads the title from MainForm and
 * falls back to the active MDI child's text. The four-argument constructor takes the title from
 * the caller.
 */
using System;

namespace Calmelix.Core
{
    [Serializable]
    public class MacroEvent
    {
        public MacroEventType MacroEventType;
        public EventArgs EventArgs;
        
        public int TimeSinceLastEvent;
        public string ActiveForm;
        
        public MacroEvent() 
        {
            MacroEventType = MacroEventType.Empty;
            EventArgs = null;
            TimeSinceLastEvent = 0;
            ActiveForm = string.Empty;
        }
        public MacroEvent(MacroEventType macroEventType, EventArgs eventArgs, int timeSinceLastEvent)
        {
            MacroEventType = macroEventType;
            EventArgs = eventArgs;
            TimeSinceLastEvent = timeSinceLastEvent;
            // Any exception during the lookup, such as no active MDI child, leaves ActiveForm
            // empty. Only an empty string triggers the fallback, so a null activeFormText stays
            // null.
            try
            {
                ActiveForm = MainForm.activeFormText;
                if (ActiveForm == string.Empty)
                {
                    ActiveForm = MainForm.Instance.ActiveMdiChild.Text; // capture for every event...yikes.
                }
            }
            catch
            {
                ActiveForm = string.Empty;
            }
        }

        public MacroEvent(MacroEventType macroEventType, EventArgs eventArgs, int timeSinceLastEvent, string activeForm)
        {
            MacroEventType = macroEventType;
            EventArgs = eventArgs;
            TimeSinceLastEvent = timeSinceLastEvent;
            ActiveForm = activeForm; 
        }

        public override string ToString()
        {
            // EventArgs must be non-null here, although the parameterless constructor leaves it
            // null.
            return "MacroEventType: " + MacroEventType.ToString() + ", EventArgs: " + EventArgs.ToString() + ", TimeSinceLastEvent: " + TimeSinceLastEvent.ToString();
        }
    }
}
