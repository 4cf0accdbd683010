/*
 * Chooses, places and times context help bubbles, keeping all state in static fields. Show derives
 * filters from the calling event handler and the caller's chain of named parents. Show2 then
 * searches the BubbleMessages table from the most to the least specific filter, asks the caller
 * for screen points by reflection, and shows the first row that yields any. HideBubble writes
 * display statistics back into the row, and these later reorder or delay it. Requests made while
 * UserControl is off are queued and replayed when it turns on, and playback mode drives showing
 * and hiding from recorded IDs and points.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Reflection;
using Calmelix.Core;
using Calmelix.Core.Controls;
using Xceed.Grid;
using DataRow = System.Data.DataRow;

namespace Calmelix.Core
{
    public class BubbleHelp
    {
        /// <summary>
        /// Show2 does nothing while this is false; the UserControl setter replays queued requests
        /// when it turns true.
        /// </summary>
        private static bool userControl = false;
        private static bool bubblesEnabled = true;
        public static string BubbleText = string.Empty;
        /// <summary>
        /// HideBubble uses this to estimate reading time; ShowBubble resets it to 1, which makes
        /// that estimate 0.
        /// </summary>
        public static int BubbleTextLength = 1;
        /// <summary>
        /// Row of the bubble currently shown; HideBubble updates its statistics and acts only while
        /// it is set.
        /// </summary>
        private static DataRow ExpData = null;
        private static ArrayList bubblePoints = new ArrayList();
        public static ArrayList bubblePointObjects = new ArrayList();
        /// <summary>
        /// Time of the last shown bubble, checked against the minimum interval; BeginForceNext sets
        /// it to a year-2000 sentinel that Show2 reads as a forced show.
        /// </summary>
        private static DateTime lastShowBubble = DateTime.Now;
        private static DateTime prevlastShowBubble = DateTime.Now;
        private static DateTime startShow;
        private static object showCaller = null;
        /// <summary>
        /// Show requests queued while the user is not in control, replayed by the UserControl
        /// setter.
        /// </summary>
        private static ArrayList showData = new ArrayList();
        /// <summary>
        /// Filter clauses from GetShowBubbleWhere, ordered from the bare event name to the full
        /// form path; the list is shared and refilled on every call.
        /// </summary>
        private static ArrayList wheres = new ArrayList();
        /// <summary>
        /// Filters already tried, so the same trigger is not searched again within a stretch of
        /// events.
        /// </summary>
        private static ArrayList lastWheres = new ArrayList();
        /// <summary>
        /// Events less than a second apart form one group; lastEventGroupSuccess records whether
        /// any of them showed a bubble.
        /// </summary>
        private static DateTime lastEvent = DateTime.Now;
        private static bool lastEventGroupSuccess = false;
        public static bool PlayBackMode = false;

        public static event BubbleShowEventHandler BubbleShow;
        public static event BubbleHideEventHandler BubbleHide;

        public static int DisplayedSinceSec
        {
            get
            {
                // Returns milliseconds built from the Seconds and Milliseconds components of the
                // elapsed span, so whole minutes are dropped: 65.3 s elapsed gives 5*1000+300 =
                // 5300.
                TimeSpan elapsed = DateTime.Now.Subtract(startShow);
                return elapsed.Seconds * 1000 + DateTime.Now.Subtract(startShow).Milliseconds;
            }
        }
        public static ArrayList GetBubblePoints()
        {
            // A shallow copy, so callers can't add to or clear the live list.
            return (ArrayList)bubblePoints.Clone();
        }

        private void t_Tick(Object sender, EventArgs e)
        {

        }
        private void transparentForm_BubbleHide(object sender, System.EventArgs e)
        {
            // Forwards the form's event to static subscribers except during playback, where
            // PlayBack_BubbleHide drives hiding through HideBubble.
            if (!PlayBackMode && BubbleHide != null)
            {
                BubbleHide(sender, e);
            }
        }
        private void transparentForm_BubbleShow(object sender, BubbleEventArgs e)
        {
            if (!PlayBackMode && BubbleShow != null)
            {
                BubbleShow(sender, e);
            }
        }
        private delegate void ShowBubbleCaller(DataRow d);
        public static void PlayBack_ShowBubble(string _bubbleID, ArrayList _bubblePoints)
        {
            if (PlayBackMode)
            {
                // Replaces the live list with the recorded points; the row is found by ERROR_ID,
                // and the [0] index throws if no row has that ID.
                bubblePoints = _bubblePoints;
                DataRow d = DataPool.Instance.BubbleMessages.Tables[0].Select("ERROR_ID = '" + _bubbleID + "'")[0];
                ShowBubbleCaller caller = new ShowBubbleCaller(ShowBubble);
                // Invoke runs ShowBubble synchronously on the thread that owns MainForm.
                MainForm.Instance.Invoke(caller, new object[] { d });
            }
        }
        private delegate void HideBubbleCaller(bool dismissed);
        public static void PlayBack_BubbleHide()
        {
            if (PlayBackMode)
            {
                HideBubbleCaller caller = new HideBubbleCaller(HideBubble);
                MainForm.Instance.Invoke(caller, new object[] { false });
            }
        }
        public static bool Enabled
        {
            get { return BubbleHelp.bubblesEnabled; }
            set { BubbleHelp.bubblesEnabled = value; }
        }
        public static void ClearShowData()
        {
            showData.Clear();
        }
        public static bool UserControl
        {
            get { return userControl; }
            set
            {
                if (value != userControl)
                {
                    bool firstMove = false;
                    // firstMove is true only on a change from false to true.
                    if ((value) && (!userControl))
                    {
                        firstMove = true;
                    }
                    userControl = value;
                    // Turning control off hides any shown bubble as not dismissed, so its
                    // statistics are still recorded.
                    if (!userControl) HideBubble(false);
                    if (firstMove)
                    {
                        // Replays queued requests in order, each with the wheres it captured, and
                        // stops at the first one that shows a bubble; the queue is emptied whether
                        // or not any succeeded.
                        foreach (ShowData showDataElem in showData)
                        {
                            wheres = showDataElem.savedWheres;
                            if (Show2(showDataElem.showCallerEvent, showDataElem.coordinateObject, showDataElem.where, true))
                                break;
                        }
                        showData.Clear();
                    }
                }

            }
        }

        private static void ShowBubble(DataRow d)
        {
            try
            {
                if (PlayBackMode)
                {
                    // In playback no Show call has set a caller, so the active form is used.
                    showCaller = MainForm.GetActiveForm();
                }
                // Nothing is shown unless the caller control is on screen, and any exception in
                // this method is swallowed.
                if ((showCaller != null) && MainForm.IsControlOnScreen((Control)showCaller, false))
                {
                    ExpData = d;
                    BubbleText = ExpData["MsgTEXT"].ToString();
                    BubbleTextLength = 1;
                    startShow = DateTime.Now;
                    object parent = ((Control)showCaller).FindForm();
                    if (parent is CSForm)
                        ((CSForm)parent).ShowButtonBubble();
                    if (BubbleShow != null)
                    {
                        // Subscribers get the row's ERROR_ID and the live point list, not a copy.
                        BubbleShow(null, new BubbleEventArgs(ExpData["ERROR_ID"].ToString(), bubblePoints));
                    }
                }
            }
            catch (Exception) { };
        }
        public static CSForm BubbleForm
        {
            get
            {
                // The CSForm hosting the last caller, or null when there is no caller or its form
                // is another type.
                if (showCaller != null)
                {
                    object parent = ((Control)showCaller).FindForm();
                    if (parent is CSForm)
                        return (CSForm)parent;
                }
                return null;
            }
        }

        public static void HideBubble(bool dismissed)
        {
            try
            {
                CSForm parent = BubbleForm;
                if (parent != null)
                    parent.HideBubbleControls();
                // Acts only while a row is shown, so a second HideBubble call doesn't count the
                // display twice.
                if (ExpData != null)
                {
                    if (!dismissed)
                    {
                        // Integer estimate of reading seconds at 50 per 370 text units: a length
                        // of 370 gives 50, and the reset length of 1 gives 0.
                        int speedReaderMax = Convert.ToInt32((BubbleTextLength * 50) / 370);
                        int DisplayCount = Convert.ToInt32(ExpData["DisplayCount"]) + 1;
                        ExpData["DisplayCount"] = DisplayCount;
                        // Show2 filters on NormalReadSec < now in ticks, so this blocks the row
                        // for 5 s per display: after the third display it is blocked for 15 s.
                        ExpData["NormalReadSec"] = DateTime.Now.AddSeconds(DisplayCount * 5).Ticks;
                        // Uses the Seconds component plus 1, so the value stays within 1 to 60 and
                        // whole minutes are dropped.
                        int nowElapsed = DateTime.Now.Subtract(startShow).Seconds + 1; //1 až 60 s
                        if (nowElapsed > 2)
                        {
                            // Sets the global interval from reading speed: an estimate of 50 with
                            // 5 s elapsed gives 4*(50/5) = 40 s, and an estimate of 0 gives 0.
                            Settings.Instance.MinBubbleIntervallSec = 4 * (speedReaderMax / nowElapsed);
                        }
                        ExpData["TotalDisplaySec"] = Convert.ToInt32(ExpData["TotalDisplaySec"]) + nowElapsed;
                        if (Convert.ToInt32(ExpData["MaxDisplaySec"]) < nowElapsed)
                        {
                            ExpData["MaxDisplaySec"] = nowElapsed;
                        }
                        // Show2 sorts by OrderValue ascending, so rarely shown rows come first:
                        // one display gives 1000, two give 2000.
                        ExpData["OrderValue"] = (1000) * Convert.ToInt32(ExpData["DisplayCount"]);
                    }
                    else
                    {
                        // This lies above the 100000 limit in Show2's filters, so a dismissed row
                        // is no longer selected.
                        ExpData["OrderValue"] = 100001;
                    }
                    // AcceptChanges commits the statistics so the row isn't reported as modified.
                    ExpData.AcceptChanges();
                    ExpData = null;
                    BubbleText = string.Empty;
                    if (BubbleHide != null)
                    {
                        BubbleHide(null, EventArgs.Empty);
                    }
                }
            }
            catch (Exception) { };
        }

        public static void BeginForceNext()
        {
            // The year-2000 sentinel passes Show2's interval check and also skips its repeat check
            // and NormalReadSec filter until EndForceNext.
            prevlastShowBubble = lastShowBubble;
            lastShowBubble = new DateTime(2000, 1, 1);
        }
        public static void EndForceNext()
        {
            // If a bubble was shown in between, lastShowBubble is newer and kept; otherwise the
            // saved time returns.
            if (lastShowBubble < prevlastShowBubble)
            {
                lastShowBubble = prevlastShowBubble;
            }
        }
        public static string CheckControlNameinPointName(string pointName, Control callerControl)
        {
            return CheckControlNameinPointName(pointName, callerControl, false);
        }
        /// <summary>
        /// Resolves a point name of the form 'Path@point': returns the part after '@' when Path
        /// matches the caller's chain of names, empty when pointName is empty or the caller is off
        /// screen, and pointName unchanged when it has no '@' or nothing matches.
        /// </summary>
        public static string CheckControlNameinPointName(string pointName, Control callerControl, bool ignoreInvisible)
        {
            if (pointName == string.Empty) return string.Empty;
            if (!MainForm.IsControlOnScreen(callerControl, ignoreInvisible)) return string.Empty;
            if (pointName.IndexOf('@') > -1)
            {
                string requiredControlName = (pointName.Split('@')[0]) + ".";
                string actualControlName = string.Empty;
                Control control = callerControl;
                while ((!(control is Form)) && (control != null))
                {
                    if (control != null)
                    {
                        // Panels are skipped unless they are the caller itself, and unnamed
                        // controls add nothing to the path.
                        if ((control == callerControl) || (control.GetType() != typeof(Panel)))
                        {
                            if (control.Name != "")
                            {
                                // The path grows outward and is compared after each step: caller
                                // 'btn' inside 'grp' gives 'btn.' then 'grp.btn.', so
                                // 'grp.btn@tip' returns 'tip' on the second step.
                                actualControlName = control.Name + "." + actualControlName;
                                if (requiredControlName == actualControlName)
                                {
                                    return pointName.Split('@')[1];
                                }
                            }
                        }
                    }
                    control = control.Parent;
                }
                if ((control != null) && (control is Form))
                {
                    // The form contributes its type name, not its Name, as the outermost segment.
                    if (control.GetType().Name != "")
                    {
                        actualControlName = control.GetType().Name + "." + actualControlName;
                        if (requiredControlName == actualControlName)
                        {
                            return pointName.Split('@')[1];
                        }
                    }
                }
            }
            return pointName;
        }
        private static string GetShowBubbleWhere(object caller, out object coordinateObject)
        {
            wheres.Clear();
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
            // Frame 0 is this method and frame 1 is Show, so frame 2 is the handler that called
            // Show, and its method name becomes the trigger name.
            System.Diagnostics.StackFrame stackFrame = stackTrace.GetFrame(2);

            string eventname = stackFrame.GetMethod().Name;
            // For a timer tick the caller is a TabBase and the bubble concerns its last hovered
            // control; a name starting with 'labelNull4' is replaced by the control found under
            // the rest of that name, if any.
            if (eventname == "timerForBubbleHelpTicked")
            {
                TabBase currentTab = (TabBase)caller;
                caller = currentTab.lastHovered;
                if (((Control)caller).Name.IndexOf("labelNull4") == 0)
                {
                    try
                    { caller = currentTab.Controls.Find(((Control)caller).Name.Replace("labelNull4", string.Empty), true)[0]; }
                    catch (Exception) { }
                }
            }
            Cell cell;
            // A grid double-click is keyed by the current cell's field name, and the grid itself
            // becomes the caller for the name path.
            if (eventname == "cell_DoubleClick")
            {
                cell = ((CSDataGrid)caller).CurrentCell;
                eventname = "cell_DoubleClick(" + cell.FieldName + ")";
                caller = ((GridElement)cell).ParentGrid;
            }
            // The pattern matches only when the name sits between commas in TriggerEventNameList.
            string where = "TriggerEventNameList like '*," + eventname + ",*' ";
            wheres.Add(where);
            Control c = (Control)caller;
            // Each named ancestor prefixes the name and adds a clause: handler 'btnOk_Click' on
            // button 'btnOk' in form type 'OrderForm' yields 'btnOk_Click', 'btnOk.btnOk_Click'
            // and 'OrderForm.btnOk.btnOk_Click'.
            while ((!(c is Form)) && (c != null))
            {
                if (c != null)
                {
                    if ((c == caller) || (c.GetType() != typeof(Panel)))
                    {
                        if (c.Name != "")
                        {
                            eventname = c.Name + "." + eventname;
                            where = where + "or TriggerEventNameList like '*," + eventname + ",*' ";
                            wheres.Add("TriggerEventNameList like '*," + eventname + ",*' ");
                        }
                    }
                }
                c = c.Parent;
            }
            if ((c != null) && (c is Form))
            {
                if (c.GetType().Name != "")
                {
                    eventname = c.GetType().Name + "." + eventname;
                    where = where + "or TriggerEventNameList like '*," + eventname + ",*' ";
                    wheres.Add("TriggerEventNameList like '*," + eventname + ",*' ");
                }
            }
            // The coordinate object is the form reached at the top, or null when the chain has no
            // form.
            coordinateObject = c;
            return where;
        }

        private static bool Show2(object showCallerEvent, object coordinateObject, string where, bool asyncShow)
        {
            bool success = false;
            // Proceeds only with a caller, bubbles enabled, user control on and ShowInfoBoxes
            // equal to 1; showCaller is set even if the interval check then fails.
            if ((showCallerEvent != null) && (Enabled) && (UserControl) && (DataPool.Instance.ShowInfoBoxes == 1))
            {

                showCaller = showCallerEvent;

                TimeSpan timediff = DateTime.Now.Subtract(lastShowBubble);
                if (timediff.TotalSeconds > Settings.Instance.MinBubbleIntervallSec)
                {
                    try
                    {
                        // A gap over one second starts a new group, and lastWheres is cleared only
                        // if the previous group showed nothing, so filters tried in a successful
                        // group stay blocked through the next group.
                        if (DateTime.Now.Subtract(lastEvent).TotalSeconds > 1)
                        {
                            if (!lastEventGroupSuccess)
                            {
                                lastWheres.Clear();
                            }
                            lastEventGroupSuccess = false;
                        }
                        lastEvent = DateTime.Now;

                        string addTimeFilter;
                        int whereLangth;
                        DataRow[] rows;
                        int showCount;
                        int i;
                        // A filter already tried is skipped unless the year-2000 sentinel forces
                        // the show; forcing also drops the NormalReadSec time filter.
                        if ((!lastWheres.Contains(where)) || (lastShowBubble.Year == 2000))
                        {
                            lastWheres.Add(where);
                            addTimeFilter = " and NormalReadSec < " + DateTime.Now.Ticks.ToString();
                            if (lastShowBubble.Year == 2000)
                                addTimeFilter = string.Empty;
                            whereLangth = wheres.Count;
                            bubblePoints.Clear();
                            // If no row under the chosen filter yields points, the loop falls back
                            // to the next less specific filter.
                            do
                            {
                                rows = new DataRow[0];
                                // Walks wheres from the end, so the full form path is tried first
                                // and the bare event name last, stopping at the first filter with
                                // rows.
                                while ((rows.Length == 0) && (whereLangth > 0))
                                {
                                    whereLangth--;

                                    // The next-bubble link ignores the trigger and takes any
                                    // unblocked row not placed at the cursor.
                                    if (wheres[whereLangth].ToString() == "TriggerEventNameList like '*,linkLabelBubbleNext_LinkClicked,*' ")
                                    {
                                        rows = DataPool.Instance.BubbleMessages.Tables[0]
                                        .Select("OrderValue < 100000 and LocationNameList not like '*CursorPosition*' " + addTimeFilter, "OrderValue asc");
                                    }
                                    else
                                    {
                                        rows = DataPool.Instance.BubbleMessages.Tables[0]
                                            .Select("(" + wheres[whereLangth] + ") and OrderValue < 100000" + addTimeFilter, "OrderValue asc");
                                    }
                                }

                                showCount = rows.GetLength(0);

                                for (int p = 0; p < showCount; p++)
                                {
                                    i = 0;

                                    foreach (string pointName in rows[p]["LocationNameList"].ToString().Split(','))
                                    {
                                        // The count before each call shows whether that call added
                                        // a point; the return value of GetScreenCoordinateOf is
                                        // ignored.
                                        i = bubblePoints.Count;
                                        try
                                        {
                                            if (pointName == "CursorPosition")
                                            {
                                                // Cursor points are skipped for replayed requests,
                                                // where asyncShow is true.
                                                if (!asyncShow)
                                                    bubblePoints.Add(Cursor.Position);
                                            }
                                            else
                                            {
                                                // Any failure of the reflected call, including a
                                                // missing method, is swallowed and simply adds no
                                                // point.
                                                showCallerEvent.GetType().InvokeMember("GetScreenCoordinateOf", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, showCallerEvent, new object[] { pointName });
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }

                                        // Falls back to the coordinate object only when the caller
                                        // added no point and the two are of different types.
                                        if ((bubblePoints.Count == i) && (coordinateObject != null) && coordinateObject.GetType().Name != showCallerEvent.GetType().Name)
                                        {
                                            try
                                            {
                                                coordinateObject.GetType().InvokeMember("GetScreenCoordinateOf", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, coordinateObject, new object[] { pointName });
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }

                                    }
                                    // The first row with at least one point is shown and ends the
                                    // search.
                                    if (bubblePoints.Count > 0)
                                    {
                                        ShowBubble(rows[p]);
                                        lastShowBubble = DateTime.Now;
                                        lastEventGroupSuccess = true;
                                        success = true;
                                        break;
                                    }
                                    // A row that yields no points moves later in the order, so
                                    // other rows get their turn.
                                    rows[p]["OrderValue"] = Convert.ToInt64(rows[p]["OrderValue"]) + 1;
                                }
                            }
                            while (whereLangth > 0 && bubblePoints.Count == 0);

                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return success;
        }
        public static bool IsBeingDisplayed
        {
            get
            {
                // A bubble counts as shown while BubbleText is non-empty; HideBubble clears it.
                if (BubbleText != string.Empty)
                {
                    return true;
                }
                return false;
            }
        }
        public static bool Show(object showCallerEvent)
        {
            // Returns false without queuing during playback or while a bubble is shown.
            if (PlayBackMode) return false;
            if (IsBeingDisplayed) return false;
            string where = string.Empty;
            object coordinateObject = null;
            try { where = GetShowBubbleWhere(showCallerEvent, out coordinateObject); }
            catch (Exception) { };
            // Queued before trying, so a request made while UserControl is off can be replayed
            // later; the queue is cleared once a bubble shows or the user is in control.
            showData.Add(new ShowData(showCallerEvent, coordinateObject, where));
            bool result = Show2(showCallerEvent, coordinateObject, where, false);
            if (result || UserControl)
            {
                showData.Clear();
            }
            return result;
        }
        private struct ShowData
        {
            public object showCallerEvent;
            public object coordinateObject;
            public string where;
            public ArrayList savedWheres;
            public ShowData(object _showCallerEvent, object _coordinateObject, string _where)
            {
                showCallerEvent = _showCallerEvent;
                coordinateObject = _coordinateObject;
                where = _where;
                // Clones wheres because the next GetShowBubbleWhere clears and refills the shared
                // list.
                savedWheres = (ArrayList)BubbleHelp.wheres.Clone();
            }
        }
        public static void AddObject(Control c)
        {
            if (c != null)
            {
                bubblePointObjects.Add(c);
            }
        }
        public static void BubblePointObjectsClear()
        {
            bubblePointObjects.Clear();
        }
        public static void AddPoint(Point p)
        {
            // Point.Empty (0,0) is ignored, so a default point never counts as a found location.
            if (!p.Equals(Point.Empty))
            {
                bubblePoints.Add(p);
            }
        }
        public static int PointsCount
        {
            get { return bubblePoints.Count; }
        }
    }
}
