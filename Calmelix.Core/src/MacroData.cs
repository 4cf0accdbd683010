/*
 * Serializable macro record: the main form's screen position and client size, the recorded events
 * and a Logon_ID value.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace Calmelix.Core
{
    [Serializable]
    public class MacroData
    {
        public Point MainFormUpperLeftPointOnScreen;
        public Size MainFormClientSize;
        public List<MacroEvent> events;
        public int Logon_ID;

        public MacroData() { }
    }
}
