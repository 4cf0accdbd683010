/*
 * Event data that pairs a bubble identifier with a list of points. The constructor copies the
 * caller's points into a new list, and ToString prints both.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

namespace Calmelix.Core {
    [Serializable()]
    public partial class BubbleEventArgs : EventArgs {
        private string bubbleID;
        private ArrayList bubblePoints;
        
        public BubbleEventArgs(string _bubbleID, ArrayList _bubblePoints) {
            bubbleID = _bubbleID;
            // The list is filled from the argument, so later changes to the caller's list don't
            // show here. A null argument makes AddRange throw.
            bubblePoints = new ArrayList();
            bubblePoints.AddRange(_bubblePoints);
        }

        public string BubbleID {
            get {
                return bubbleID;
            }
        }
        public ArrayList BubblePoints {
            get {
                return bubblePoints;
            }
        }

        override public string ToString() {
            string result = bubbleID + ": Points(";
            // Each element is cast to Point, and any other element type throws. Two points give
            // "id: Points({X=1,Y=2} {X=3,Y=4} )".
            foreach (Point p in bubblePoints) {
                result += p.ToString() + " ";
            }
            result += ")";
            return result;
        }
    }
}
