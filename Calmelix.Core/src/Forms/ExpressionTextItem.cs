/*
 * Keeps an expression string together with an ordered list of typed spans over it, and edits both
 * in step as a cursor moves, characters are typed or deleted, and spans are inserted, replaced or
 * removed. ExpressionTextItem records one span's start, length, type, ID and edit rule.
 * ExpressionTextManager holds these spans in expressionItems, with numberOfItems marking how many
 * leading slots are live, plus cursor and selection state that every method reads and updates.
 * Spans are kept in order of start position, and the loops that fix up nesting look for enclosing
 * spans only at lower indexes and for nested ones only at higher indexes. The current span's edit
 * rule decides which edits are allowed, and a refused edit leaves a message in messageText. GetXML
 * and the constructor called with 1 move the whole state out to XML and back.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Calmelix.Core.Forms
{
    /// <summary>
    /// XmlSerializer writes and reads the five public fields of this type, and it needs the
    /// parameterless constructor below to rebuild an item.
    /// </summary>
    [XmlRoot("ExpressionTextItem")]
	public class ExpressionTextItem
    {
		/// <summary>
		/// The span covers itemLength characters of expressionText from this offset. A length of 0
		/// marks an empty placeholder that the cursor can enter and that typing or an inserted span
		/// replaces.
		/// </summary>
		public int itemStartPosition;
		public int itemLength;
        /// <summary>
        /// The manager compares the type as plain text, for example "case..else..end" and
        /// "when..then.." in InsertItem.
        /// </summary>
        public String itemType;
        public int itemID;
        /// <summary>
        /// The manager tests the rule against "NoEdit", "FreeEdit", "FreeEditNoInsert",
        /// "ReplaceSameItem" and "ReplaceAnyItem". Any other value matches none of the allowances
        /// it checks for.
        /// </summary>
        public String editRule;

        public ExpressionTextItem(int p_itemStartPosition, int p_itemLength, String p_itemType, int p_itemID, String p_editRule)
        {
            this.itemStartPosition = p_itemStartPosition;
            this.itemLength = p_itemLength;
            this.itemType = p_itemType;
            this.itemID = p_itemID;
            this.editRule = p_editRule; 
        }

        /// <summary>
        /// The defaults give a zero-length item at offset 0 with an empty type and an empty rule.
        /// </summary>
        public ExpressionTextItem()
        {
            this.itemStartPosition = 0;
            this.itemLength = 0;
            this.itemType = "";
            this.itemID = 0;
            this.editRule = "";
        }

        /// <summary>
        /// Produces a short debug form. For example, start 4, length 3, type num, ID 7 and rule
        /// FreeEdit give "ETI(4, 3,num, 7, FreeEdit)".
        /// </summary>
        public override string ToString()
        {
            return
                "ETI(" +
                this.itemStartPosition.ToString() + ", " +
                this.itemLength.ToString() + "," +
                this.itemType + ", " +
                this.itemID.ToString() + ", " +
                this.editRule + ")";
        }
	}


        /// <summary>
        /// Callers place the cursor with MoveTo, MoveRight or MoveLeft and then call an edit
        /// method. RemoveItem, InsertItem and InsertChar act at selectionStart and DeleteChar acts
        /// at currentPosition; MoveTo sets the two to the same value.
        /// </summary>
        public class ExpressionTextManager
        {
            /// <summary>
            /// copyItem copies values, not references, so after a removal the object in the old
            /// last slot is left behind as stale data. Only indexes below numberOfItems are
            /// meaningful. The constructors allocate 100 slots.
            /// </summary>
            public ExpressionTextItem[] expressionItems;
            public int numberOfItems;

            /// <summary>
            /// currentPosition runs from 0 to expressionText.Length. currentItem is the index of
            /// the span the cursor is inside, or -1 at top level. The move methods set
            /// selectionStart and selectionLength to cover whole spans.
            /// </summary>
            public int currentPosition;
            public int currentItem;
            public int selectionStart;
            public int selectionLength;

            public String expressionText;
            /// <summary>
            /// Most public operations clear this at the start and set it to a user message when
            /// they refuse an edit.
            /// </summary>
            public String messageText;

            /// <summary>
            /// Serializes every public instance field, including the whole expressionItems array,
            /// as indented XML. The static line-break fields are not written. Passing empty
            /// XmlSerializerNamespaces leaves the default xsi and xsd declarations off the root
            /// element. The constructor called with 1 reads the result back.
            /// </summary>
            public String GetXML()
            {
                  
                XmlSerializer xmlOut = new XmlSerializer(typeof(ExpressionTextManager));

                    StringWriter stringWriter = new StringWriter();
                    XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);

                    xmlWriter.Formatting = Formatting.Indented;
                    xmlOut.Serialize(xmlWriter, this, new XmlSerializerNamespaces());

                    // Flush pushes any buffered output into the StringWriter before its text is
                    // read. StringWriter.ToString still returns the text after the writer is
                    // closed.
                    xmlWriter.Flush();
                    xmlWriter.Close();

                    return stringWriter.ToString();
            }
        
            

            /// <summary>
            /// CrLf_RTB is a single line feed (10) and CrLf_TB is a carriage return plus line feed
            /// (13, 10). InsertChar stores the single line feed when Enter is typed, and ToString
            /// uses the pair only to separate lines of the dump.
            /// </summary>
            static String CrLf_RTB;
            static String CrLf_TB;

            static ExpressionTextManager()
            {
                CrLf_RTB = "" + System.Convert.ToChar(10);
                CrLf_TB = "" + System.Convert.ToChar(13) + System.Convert.ToChar(10);
            }

            /// <summary>
            /// Copies field values into the object already held in slot index_to, so that slot must
            /// not be null. Both slots stay separate objects, so a later change to one does not
            /// touch the other. RemoveItem, InsertItem and RemoveDubledNestedItems shift spans
            /// through the array this way.
            /// </summary>
            public void copyItem(int index_to, int index_from)
            {
                expressionItems[index_to].itemStartPosition = expressionItems[index_from].itemStartPosition;
                expressionItems[index_to].itemLength = expressionItems[index_from].itemLength;
                expressionItems[index_to].itemType = String.Copy(expressionItems[index_from].itemType);
                expressionItems[index_to].itemID = expressionItems[index_from].itemID;
                expressionItems[index_to].editRule = String.Copy(expressionItems[index_from].editRule);
            }

            /// <summary>
            /// Builds a multi-line dump: the cursor state, then one line per live span with its
            /// text. An example line is "2: ETI(4, 3,num, 7, FreeEdit): a+b". Substring throws if a
            /// span runs past the end of the text.
            /// </summary>
            public override String ToString()
            {
                String str;
                int i;
                str = "" +
                    "currPos=" + currentPosition.ToString() + CrLf_TB +
                    "currItem=" + currentItem.ToString() + "       currEditRule= " + GetCurrentEditRule() + CrLf_TB +
                    "selStart=" + selectionStart.ToString() + CrLf_TB +
                    "selLen=" + selectionLength.ToString() + CrLf_TB +
                    "nOfItems=" + numberOfItems.ToString() + CrLf_TB;
                i = 0;
                for (i= 0; i != numberOfItems; i++ )
                {
                    str = str + i.ToString() + ": " + expressionItems[i].ToString() + ": "
                        + expressionText.Substring(expressionItems[i].itemStartPosition, expressionItems[i].itemLength) + CrLf_TB;
                }
                return str;        
            }

            /// <summary>
            /// When p_XML1_Text2 is 1, the string is XML in the form GetXML writes and the whole
            /// state is restored from it. Any other value treats the string as plain expression
            /// text with no spans, the cursor at 0 and no current span.
            /// </summary>
            public ExpressionTextManager(String p_expressionText, Int32 p_XML1_Text2)
            {
                if (p_XML1_Text2 == 1)
                {
                    XmlSerializer s = new XmlSerializer(typeof(ExpressionTextManager));
                    XmlTextReader reader = new XmlTextReader(new StringReader(p_expressionText));
                    // Prohibiting DTDs and clearing the resolver stop the reader from expanding
                    // DTD entities or loading external documents named in the XML.
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    reader.XmlResolver = null;

                    // Deserialize builds a separate instance through the parameterless
                    // constructor. A constructor cannot replace its own object, so the fields are
                    // copied over one by one below.
                    ExpressionTextManager newItem = (ExpressionTextManager)s.Deserialize(reader);


                    expressionItems = new ExpressionTextItem[100];

                    expressionText = newItem.expressionText;
                    expressionItems =  newItem.expressionItems;
                    currentPosition = newItem.currentPosition;
                    currentItem = newItem.currentItem;
                    selectionStart = newItem.selectionStart;
                    selectionLength = newItem.selectionLength;
                    numberOfItems = newItem.numberOfItems;
                    messageText = newItem.messageText;
                }
                else
                {
                    expressionItems = new ExpressionTextItem[100];
                    expressionText = p_expressionText;
                    currentPosition = 0;
                    selectionStart = 0;
                    currentItem = -1;
                    selectionLength = 0;
                    numberOfItems = 0;
                    messageText = "";
                }
            }

            /// <summary>
            /// XmlSerializer calls this when it rebuilds a manager. It gives the same empty state
            /// as text mode with an empty string.
            /// </summary>
            public ExpressionTextManager()
            {
                expressionItems = new ExpressionTextItem[100];
                expressionText = "";
                currentPosition = 0;
                selectionStart = 0;
                currentItem = -1;
                selectionLength = 0;
                numberOfItems = 0;
                messageText = "";
            }

            /// <summary>
            /// At top level, with no current span, editing is free.
            /// </summary>
            public String GetCurrentEditRule()
            {
                if (currentItem != -1)
                {
                    return expressionItems[currentItem].editRule;
                }
                else
                {
                    return "FreeEdit";
                }
            }

            /// <summary>
            /// InsertItem uses the result to allow "when..then.." spans only inside a
            /// "case..else..end" span.
            /// </summary>
            public String GetCurrentItemType()
            {
                if (currentItem == -1)
                {
                    return "";
                }
                else
                {
                        return expressionItems[currentItem].itemType;
                }
            }

            /// <summary>
            /// Returns the type of the span that the selection covers exactly. That span is the
            /// first one after the current span that starts at selectionStart, and its length must
            /// equal selectionLength. For example, a span at 6 of length 4 with selection 6/4 gives
            /// its type, while selection 6/2 gives "".
            /// </summary>
            public String GetItemTypeToReplace()
            {
                int i;
                i = Is_currentPosition_At_ItemStartPosition("Forward", selectionStart);

                if (i == -1)
                {
                    return "";
                }

                if (expressionItems[i].itemLength == selectionLength)
                {
                    return expressionItems[i].itemType;
                }
                else
                {
                    return "";
                }
            }

            /// <summary>
            /// Drops a span that has the same start and length as the span just before it, and
            /// shifts the rest down one slot. DeleteChar calls this after shrinking spans. For
            /// example, parent (4,3) holds child (4,2); deleting at 6 shrinks the parent to (4,2),
            /// and the child, which has the later index, is removed.
            /// </summary>
            public void RemoveDubledNestedItems()
            {
                int i = 0;
                // The -1 sentinels never equal a real span, so the first span is never dropped.
                int itemStartPosition = -1;
                int itemLength = -1;

                for (i = 0; i < numberOfItems; i++)
                {
                    if (itemStartPosition == expressionItems[i].itemStartPosition && itemLength == expressionItems[i].itemLength)
                    {
                        for (int j = i + 1; j < numberOfItems; j++)
                        {
                            copyItem(j - 1, j);
                        }
                        numberOfItems--;
                    }

                    // After a removal, slot i already holds the span that followed, and the next
                    // comparison is made against it.
                    itemStartPosition = expressionItems[i].itemStartPosition;
                    itemLength = expressionItems[i].itemLength;
                }
            }

            /// <summary>
            /// Replaces one span's text and keeps the other spans aligned. diff is the old length
            /// minus the new length. For example, setting a span at 5 of length 3 to "abcde" gives
            /// diff -2: every enclosing span at a lower index grows by 2, every span at a higher
            /// index moves 2 to the right, and the span's length becomes 5.
            /// </summary>
            public void ChangeItemText(Int32 p_ItemIndex, String p_ItemText)
            {
                int itemIndex = p_ItemIndex;
                int diff = expressionItems[itemIndex].itemLength - p_ItemText.Length;
                
                //Nested - ek
                for (int i = 0; i < itemIndex; i++)
                {
                    // A span encloses this one when it starts no later and ends no earlier.
                    if ((expressionItems[i].itemStartPosition <= expressionItems[itemIndex].itemStartPosition) &&
                        (expressionItems[i].itemStartPosition + expressionItems[i].itemLength >= expressionItems[itemIndex].itemStartPosition + expressionItems[itemIndex].itemLength))
                    {
                        expressionItems[i].itemLength = expressionItems[i].itemLength - diff;
                    }
                }
                
                for (int i = numberOfItems - 1; i > itemIndex; i--)
                {
                    expressionItems[i].itemStartPosition = expressionItems[i].itemStartPosition - diff;
                }

                // Remove and Insert both use the old length, so the span's length is updated only
                // after the splice.
                expressionText = expressionText.Remove(expressionItems[itemIndex].itemStartPosition, expressionItems[itemIndex].itemLength);
                expressionText = expressionText.Insert(expressionItems[itemIndex].itemStartPosition,p_ItemText);
                expressionItems[itemIndex].itemLength = p_ItemText.Length;
            }


            public void SetItemsEditRule(int i, String p_editRule)
            {
                expressionItems[i].editRule = p_editRule;
            }

            /// <summary>
            /// Only "Forward" searches; any other direction returns -1. The scan starts just after
            /// currentItem, or at 0 at top level, so a child that shares the current span's start
            /// is found rather than the current span itself. It returns the first slot starting at
            /// p_Position, or -1 if there is none.
            /// </summary>
            public int Is_currentPosition_At_ItemStartPosition(String p_direction, int p_Position)
            {
                int tmpPos = 0;
                if (p_direction == "Forward")
                {
                   if (currentItem != -1)
	                {
                        tmpPos = currentItem + 1;
                    }
                    else
                    {
                        tmpPos = 0;
                    }

                    for (; tmpPos < numberOfItems; )
                    {
                        if (expressionItems[tmpPos].itemStartPosition == p_Position)
                        {
                            break;
                        }
                        else
                        {
                            tmpPos++;
                        }
                    }

                    // The loop leaves tmpPos at numberOfItems when nothing matches.
                    if (tmpPos >= numberOfItems)
                    {
                        tmpPos = -1;
                    }

                    return tmpPos;
                }
                else
                {
                    return -1;
                }
            }

            /// <summary>
            /// "Backward" scans lower slots down from currentItem-1, and any other string scans
            /// higher slots up from currentItem+1. Either scan looks for a span that ends at
            /// currentPosition and returns its slot, or -1.
            /// </summary>
            public int Is_currentPosition_At_ItemEndPosition(String p_direction)
            {
                int i = 0;
                if (p_direction == "Backward")
                {
                    i = currentItem - 1;

                    for (; i > -1; )
                    {
                        if (expressionItems[i].itemStartPosition + expressionItems[i].itemLength == currentPosition)
                        {
                            break;
                        }
                        else
                        {
                            i--;
                        }
                    }
                    // With currentItem at -1 the backward scan starts at -2 and never runs, so -2
                    // is clamped to -1 here.
                    if (i < -1)
                    {
                        i = -1;
                    }
                    return i;
                }
                else
                {
                    i = currentItem + 1;

                    for (; i != numberOfItems; i++)
                    {
                        if (expressionItems[i].itemStartPosition + expressionItems[i].itemLength == currentPosition)
                        {
                            break;
                        }
                    }
                    if (i == numberOfItems)
                    {
                        i = -1;
                    }
                    return i;
                }
            }
                
            /// <summary>
            /// Removes the span starting at selectionStart, searching after the current span,
            /// together with its text, and leaves the cursor there. selectionLength is not touched;
            /// callers clear it. Nothing happens under NoEdit or when no span starts at
            /// selectionStart.
            /// </summary>
            public void RemoveItem(bool p_removeForReplaceItem)
            {
                String currEditRule;
                int i = 0, j=0, ln;
                ln = 0;
                currEditRule = "";

                messageText = "";
                currEditRule = GetCurrentEditRule();

                if (currEditRule == "NoEdit")
                {
                    messageText = "Ez az elem nem szerkesztheto.";
                    return;
                }

                if (numberOfItems != 0)
                {

                    if (currentItem != -1)
                    {
                        j = currentItem + 1;
                    }
                    else
                    {
                        j = 0;
                    }

                    // The clamp keeps the scan from starting past the live slots.
                    if (j > numberOfItems)
                    {
                        j = numberOfItems;
                    }

                    for (; j != numberOfItems; j++)
                    {
                        if (expressionItems[j].itemStartPosition == selectionStart)
                        {
                            break;
                        }
                    }
                    
                    if (j != numberOfItems)
                    {
                        // ln is read before any length changes, because this same amount is taken
                        // from the enclosing spans, from the text and from the later starts.
                        ln = expressionItems[j].itemLength;

                        //Nested - ek 
                        for (i = 0; i < j; i++)
                        {
                            // Enclosing spans shrink here, before the branch below can set the
                            // removed span's length to 0.
                            if ((expressionItems[i].itemStartPosition <= expressionItems[j].itemStartPosition) &&
                                (expressionItems[i].itemStartPosition + expressionItems[i].itemLength >= expressionItems[j].itemStartPosition + expressionItems[j].itemLength))
                            {
                                expressionItems[i].itemLength = expressionItems[i].itemLength - expressionItems[j].itemLength;
                            }
                        }

                        // Under any rule other than FreeEdit, or when called for a replacement,
                        // slot j survives as a zero-length placeholder at selectionStart with ID 0
                        // and its type and rule kept, so InsertItem can refill it.
                        if (currEditRule != "FreeEdit" || p_removeForReplaceItem == true)
                        {
                            expressionItems[j].itemLength = 0;
                            expressionItems[j].itemID = 0;

                            // Items nested inside the removed span go with its text.
                            int nextPos = j + 1;
                            // For example, with j at 10 of length 6, children at 11 and 13 and a
                            // sibling at 20, the sibling is copied over the first child's slot,
                            // the count drops by 2 and the sibling's start becomes 14.
                            for (; nextPos != numberOfItems && expressionItems[nextPos].itemStartPosition < selectionStart + ln; nextPos++)
                            {
                            }
                            for (i = nextPos; i < numberOfItems; i++)
                            {
                                copyItem(j + 1 + i - nextPos, i);
                            }
                            numberOfItems = numberOfItems - (nextPos - j - 1);

                            // Only spans after the placeholder move left by the removed length.
                            for (i = numberOfItems - 1; i > j; i--)
                            {
                                expressionItems[i].itemStartPosition = expressionItems[i].itemStartPosition - ln;
                            }
                        }
                        else
                        {
                            // Under FreeEdit the span and every span nested in its text go. tmpPos
                            // is the first slot starting at or past the old end. For example, with
                            // j=2 at 10 of length 6, slot 3 at 12, slot 4 at 20 and a count of 5:
                            // slot 4 is copied to slot 2 with start 14, and the count becomes 3.
                            int tmpPos = j + 1;
                            for (; tmpPos != numberOfItems; tmpPos++)
                            {
                                if (expressionItems[tmpPos].itemStartPosition >= selectionStart + ln)
                                {
                                    break;
                                }
                            }
                            if (tmpPos != numberOfItems)
                            {
                                for (i = 0; (i + tmpPos) < numberOfItems; i++)
                                {
                                    copyItem(j + i, tmpPos + i);
                                    expressionItems[j + i].itemStartPosition = expressionItems[j + i].itemStartPosition - ln;
                                }
                            }
                            // When no span follows, tmpPos equals numberOfItems and the count
                            // simply drops to j.
                            numberOfItems = numberOfItems - (tmpPos - j);
                        }

                        // The text is cut only after all span positions have been fixed from the
                        // old values.
                        expressionText = expressionText.Remove(selectionStart, ln);
                        currentPosition = selectionStart;
                    }
                }
            }


            /// <summary>
            /// Inserts the text item at selectionStart as a new span, or as a replacement for the
            /// span starting there. It returns the span's slot, or -1 with messageText set when the
            /// edit is refused.
            /// </summary>
            public int InsertItem(string item, string p_itemType, int p_itemID, string p_editRule)
            {
                int newItemIndex, j;
                String currEditRule;
                bool insertFlag = true;

                messageText = "";
                currEditRule = GetCurrentEditRule();

                if (p_itemType == "when..then.." && GetCurrentItemType() != "case..else..end")
                {
                    messageText = "When..Then feltétel csak Case..End elembe illesztheto be.";
                    return -1;
                }

                if (currEditRule == "NoEdit")
                {
                    messageText = "Ez az elem nem szerkesztheto.";
                    return -1;
                }

                // Looks after the current span for a span starting at selectionStart, the same
                // search that RemoveItem makes.
                if (numberOfItems != 0)
                {
                    if (currentItem != -1)
                    {
                        newItemIndex = currentItem + 1;
                    }
                    else
                    {
                        newItemIndex = 0;
                    }

                    if(newItemIndex > numberOfItems)
                    {
                        newItemIndex = numberOfItems;
                    }
                    for (; newItemIndex != numberOfItems; newItemIndex++)
                    {
                        if (expressionItems[newItemIndex].itemStartPosition == selectionStart)
                        {
                            break;
                        }
                    }

                    if (newItemIndex != numberOfItems)
                    {
                        // The replace path is taken when something is selected or the span found
                        // is a zero-length placeholder. With nothing selected and a non-empty span
                        // there, the new span is inserted in front of it.
                        if (selectionLength != 0 || expressionItems[newItemIndex].itemLength == 0)
                        {
                            if (currEditRule != "FreeEdit" && currEditRule != "ReplaceSameItem" && currEditRule != "ReplaceAnyItem")
                            {
                                messageText = "Elem itt nem helyettesítheto.";
                                return -1;
                            }

                            if (currEditRule == "ReplaceSameItem" && expressionItems[newItemIndex].itemType != p_itemType)
                            {
                                messageText = expressionItems[newItemIndex].itemType + " csak azonos típusú elemmel helyettesítheto.";
                                return -1;
                            }

                            // Under FreeEdit the old span is dropped entirely and a fresh slot is
                            // opened below. Under the replace rules, RemoveItem(true) leaves a
                            // placeholder at newItemIndex, which is filled without opening a slot.
                            if (currEditRule == "FreeEdit")
                            {
                                insertFlag = true;
                                RemoveItem(false);
                            }
                            else
                            {
                                insertFlag = false;
                                RemoveItem(true);
                            }
                        }
                    }

                    if (insertFlag == true)
                    {

                        // A new slot can be opened only under FreeEdit, so FreeEditNoInsert and
                        // the replace rules permit only replacements.
                        if (currEditRule != "FreeEdit")
                        {
                            messageText = "Ide elem nem illeszthető be.";
                            return -1;
                        }

                        // A fresh object takes the first free slot. With the 100-slot array, this
                        // throws IndexOutOfRangeException once numberOfItems reaches 100.
                        expressionItems[numberOfItems] = new ExpressionTextItem(0, 0, "", 0, "FreeEdit");

                        newItemIndex = numberOfItems;  // legkesobb ide kell illeszteni
                        // Moves every slot after the current span that starts at or past
                        // selectionStart up by one, and newItemIndex becomes the lowest of them.
                        // For example, with no current span, starts 0, 5 and 9 and selectionStart
                        // 5, slots 1 and 2 move to 2 and 3 and newItemIndex is 1. Slot 1 keeps a
                        // copy until the assignments below overwrite it.
                        for (j = numberOfItems - 1; j != currentItem; j--)
                        {
                            if (expressionItems[j].itemStartPosition >= selectionStart)
                            {
                                copyItem(j + 1, j);
                                newItemIndex = j;   // potencialis azon az indexen, ahonnan mar tobb itemre is kihat a beszuras
                            }
                        }
                        numberOfItems ++;
                    }


                    // Spans above newItemIndex that start at or past the insertion point move
                    // right by the inserted length.
                    for (j = numberOfItems - 1; j != currentItem && j != newItemIndex; j--)
                    {
                        if (expressionItems[j].itemStartPosition >= selectionStart)
                        {
                            expressionItems[j].itemStartPosition = expressionItems[j].itemStartPosition + item.Length;
                        }
                    }

                    // Walking down from newItemIndex, spans reaching past the insertion point
                    // grow, and the current span grows even when the insertion is at its end. For
                    // example, a current span at 4 of length 6 with selectionStart 10 and item
                    // "x+y" grows to 9.
                    for (j = newItemIndex; j != -1; j--)
                    {
                        if (expressionItems[j].itemStartPosition + expressionItems[j].itemLength > selectionStart || currentItem == j)
                        {
                            expressionItems[j].itemLength = expressionItems[j].itemLength + item.Length;
                        }
                    }

                    expressionText = expressionText.Insert(selectionStart, item);

                    expressionItems[newItemIndex].itemStartPosition = selectionStart;
                    expressionItems[newItemIndex].itemLength = item.Length;
                    expressionItems[newItemIndex].itemType = p_itemType;
                    expressionItems[newItemIndex].itemID = p_itemID;
                    expressionItems[newItemIndex].editRule = p_editRule;
                }
                else   // numberOfItems == 0
                {
                    // With no spans, the new span simply goes into slot 0.
                    newItemIndex = numberOfItems;
                    expressionItems[newItemIndex] = new ExpressionTextItem(selectionStart, item.Length, p_itemType, p_itemID, p_editRule);
                    expressionText = expressionText.Insert(selectionStart, item);
                    numberOfItems ++;

                }

                // The cursor ends at the new span's start with the whole span selected, so a
                // following InsertChar or RemoveItem acts on it.
                currentPosition = selectionStart;
                selectionLength = item.Length;

                return newItemIndex;
            }

            /// <summary>
            /// Steps the cursor one place right. Reaching a span that starts at the cursor takes
            /// two calls: the first selects the span and the second makes it current, with the
            /// cursor staying put. At the current span's end, a call steps out to the enclosing
            /// span.
            /// </summary>
            public void MoveRight()
            {
                int tmpPos;

                messageText = "";

                //at end position
                if (currentPosition == expressionText.Length)
                {
                    selectionLength = 0;
                    currentItem = -1;
                    return;
                }

                if (currentItem != -1)
                {
                    if (currentPosition == expressionItems[currentItem].itemStartPosition + expressionItems[currentItem].itemLength)
                    {
                        // The enclosing test counts a span that ends exactly at the cursor, so a
                        // parent that ends together with its child is stepped into.
                        for (tmpPos = currentItem - 1; tmpPos != -1; tmpPos--)
                        {
                            if (expressionItems[tmpPos].itemStartPosition > currentPosition ||
                                expressionItems[tmpPos].itemStartPosition + expressionItems[tmpPos].itemLength < currentPosition)
                            {
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        int tmpCurrentItem = currentItem;
                        currentItem = tmpPos;

                        // A zero-length span starts where it ends. The cursor moves one character
                        // on, because otherwise the next call would find the same span starting at
                        // the cursor and enter it again.
                        if (expressionItems[tmpCurrentItem].itemLength == 0)
                        {
                            MoveTo(currentPosition = currentPosition + 1);
                            return;
                        }

                        // MoveTo works out currentItem again for the same position and keeps
                        // tmpPos if that span starts or ends there.
                        MoveTo(currentPosition);
                        return;
                    }
                }



                //at current item startPosition
                tmpPos = Is_currentPosition_At_ItemStartPosition("Forward", currentPosition);
                // When no span starts here, the move is a plain one-character step, and MoveTo
                // picks the span containing the new position.
                if (tmpPos == -1)
                {
                    selectionLength = 0;
                    MoveTo(currentPosition = currentPosition + 1);
                    return;
                }

                if (selectionLength == 0)
                {
                    // A zero-length span is entered in a single call, with nothing to select.
                    if (expressionItems[tmpPos].itemLength == 0)
                    {
                        if (currentItem != tmpPos)
                        {
                            currentItem = tmpPos;
                            return;
                        }
                        else
                        {
                            MoveRight();
                            return;
                        }
                    }
                    else
                    {
                        if (currentItem != tmpPos)
                        {
                            selectionStart = currentPosition;
                            selectionLength = expressionItems[tmpPos].itemLength;
                            return;
                        }
                        else
                        {
                            MoveRight();
                            return;
                        }
                    }
                }
                else
                {
                    // This is the second call: the selection is dropped and the selected span
                    // becomes current.
                    selectionLength = 0;
                    currentItem = tmpPos;
                }
            }

            /// <summary>
            /// Places the cursor at the position with an empty selection; an out-of-range position
            /// is ignored. currentItem becomes the highest-index span that strictly contains the
            /// position, unless the position starts or ends the span that is already current. For
            /// example, with spans 0 (0,10) and 1 (2,3), moving to 5 keeps span 1 current if it
            /// already was, and otherwise makes span 0 current.
            /// </summary>
            public void MoveTo(int p_currentPosition)
            {
                int tmpCurrentItem = -1;
                int tmpPos;

                if (p_currentPosition >= 0 && p_currentPosition <= expressionText.Length)
                {
                    messageText = "";
                    selectionLength = 0;
                    selectionStart = p_currentPosition;
                    currentPosition = p_currentPosition;
                    
                    for (tmpPos = numberOfItems - 1; tmpPos != -1; tmpPos--)
                    {
                        if ((expressionItems[tmpPos].itemStartPosition < p_currentPosition) &&
                            (expressionItems[tmpPos].itemStartPosition + expressionItems[tmpPos].itemLength) > p_currentPosition)
                        {
                                tmpCurrentItem = tmpPos;
                                break;
                        }
                    }

                    // ha esetleg startPos-item vegere ugrunk
                    tmpPos = numberOfItems - 1;
                    for (; tmpPos != -1; tmpPos--)
                    {
                        if (expressionItems[tmpPos].itemStartPosition == p_currentPosition)
                        {
                            break;
                        }
                    }
                    if (tmpPos != -1)
                    {
                        if (tmpPos == currentItem )
                        {
                            return;
                        }
                    }

                    // elobbi tervezet esetleg endPosition-item vegere ugrunk
                    tmpPos = numberOfItems - 1;
                    for (; tmpPos != -1; tmpPos--)
                    {
                        if (expressionItems[tmpPos].itemStartPosition + expressionItems[tmpPos].itemLength == p_currentPosition)
                        {
                            break;
                        }
                    }
                    if (tmpPos != -1)
                    {
                        if (tmpPos == currentItem)
                        {
                            return;
                        }
                    }
                    currentItem = tmpCurrentItem;

                }
            }

            /// <summary>
            /// Selects the whole current item and makes current the item found before it by the
            /// loop below. The loop stops at the closest earlier item whose span encloses the
            /// current item's span.
            /// </summary>
            public void SelectCurrentItem()
            {

                if (currentItem != -1)
                {

                    int tmpPos;

                    
                    for (tmpPos = currentItem - 1; tmpPos != -1; tmpPos--)
                    {
                        if ((expressionItems[tmpPos].itemStartPosition <= expressionItems[currentItem].itemStartPosition) &&
                            (expressionItems[tmpPos].itemStartPosition + expressionItems[tmpPos].itemLength) >= expressionItems[currentItem].itemStartPosition + expressionItems[currentItem].itemLength)
                        {
                            break;
                        }
                    }

                    // The cursor now sits on the span's start and currentItem points to its
                    // parent. A following RemoveItem or InsertItem searches after currentItem for
                    // a span at selectionStart and so finds this span.
                    currentPosition = expressionItems[currentItem].itemStartPosition;
                    selectionStart = currentPosition;
                    selectionLength = expressionItems[currentItem].itemLength;
                    currentItem = tmpPos;
                    
                }
            }

            /// <summary>
            /// Steps the cursor one place left, mirroring MoveRight. Reaching a span that ends at
            /// the cursor takes two calls: the first selects it with the cursor left at its end,
            /// and the second makes it current.
            /// </summary>
            public void MoveLeft()
            {
                int tmpPos;
                messageText = "";

                if (currentPosition == 0)
                {
                    selectionLength = 0;
                    currentItem = -1;
                    return;
                }



                if (currentItem != -1)
                {
                    if (currentPosition == expressionItems[currentItem].itemStartPosition)
                    {
                        for (tmpPos = currentItem - 1; tmpPos != -1; tmpPos--)
                        {
                            // Unlike MoveRight, the enclosing test counts the start but not the
                            // end, so the span stepped into must reach past the cursor.
                            if (expressionItems[tmpPos].itemStartPosition > currentPosition ||
                                expressionItems[tmpPos].itemStartPosition + expressionItems[tmpPos].itemLength <= currentPosition)
                            {
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        int tmpCurrentItem = currentItem;
                        currentItem = tmpPos;
                        
                        if (expressionItems[tmpCurrentItem].itemLength == 0)
                        {
                            MoveTo(currentPosition = currentPosition - 1);
                            return;
                        }

                        MoveTo(currentPosition);
                        return;
                    }
                }

                // "Forward" here means the scan covers the slots above the current span for one
                // ending at the cursor.
                tmpPos = Is_currentPosition_At_ItemEndPosition("Forward");
                if (tmpPos == -1)
                {
                    // With a selection and no span ending here, the first call only clears the
                    // selection.
                    if (selectionLength != 0)
                    {
                        selectionLength = 0;
                        return;
                    }

                    MoveTo(currentPosition = currentPosition - 1);
                    return;
                }


                if (selectionLength == 0)
                {
                    if (expressionItems[tmpPos].itemLength == 0)
                    {
                        if (currentItem != tmpPos)
                        {
                            
                            currentItem = tmpPos;
                            return;
                        }
                        else
                        {
                            MoveLeft();
                            return;
                        }
                    }
                    else
                    {
                        if (currentItem != tmpPos)
                        {
                            selectionStart = expressionItems[tmpPos].itemStartPosition;
                            selectionLength = expressionItems[tmpPos].itemLength;
                            return;
                        }
                        else
                        {
                            MoveLeft();
                            return;
                        }
                    }
                }
                else
                {

                    // The cursor at selectionStart means the selection lies to its right, as
                    // MoveRight leaves it, so this step only deselects.
                    if (currentPosition == selectionStart)
                    {
                        selectionLength = 0;
                        return;
                    }
                    else
                    {
                        // The selected span becomes current, with the cursor and selectionStart
                        // placed at its end.
                        selectionLength = 0;
                        currentItem = tmpPos;
                        currentPosition = expressionItems[tmpPos].itemStartPosition + expressionItems[tmpPos].itemLength;
                        selectionStart = expressionItems[tmpPos].itemStartPosition + expressionItems[tmpPos].itemLength;
                        
                        return;
                    }
                }
                

            }



            /// <summary>
            /// Types one character at selectionStart. This is allowed only when the current rule is
            /// FreeEdit or FreeEditNoInsert. Enter is stored as a single line feed, Backspace
            /// deletes, and codes 3 and 22 are ignored.
            /// </summary>
            public void InsertChar(char c)
            {
                String str;
                int tmpPos;
                messageText = "";

                if (GetCurrentEditRule() != "FreeEdit" && GetCurrentEditRule() != "FreeEditNoInsert")
                {
                    messageText = "Ez az elem szabadon nem szerkesztheto.";
                    return;
                }

                str = "" + c;

                switch(System.Convert.ToInt32(c))
                {
                    case 13:
                        str = CrLf_RTB;
                        break;
                    //Backspace
                    case 8:
                        // With a selection, Backspace removes the selected span. Otherwise
                        // MoveLeft runs first, and DeleteChar deletes the character now to the
                        // right only if MoveLeft left no selection. Next to a span, the first
                        // Backspace therefore selects it and the second removes it.
                        if (selectionLength != 0)
                        {
                            RemoveItem(false);
                            selectionLength = 0;
                        }
                        else
                        {
                            if (currentPosition != 0)
                            {
                                MoveLeft();
                                if (selectionLength == 0)
                                {
                                    DeleteChar();
                                }
                            }
                        }
                        return;
                    //copy
                    case 3:
                        return;
                    //paste
                    case 22:
                        return;
                    default:
                        break;
                }

                // Finds, from slot 0, the first span starting at the insertion point.
                for (tmpPos = 0; tmpPos != numberOfItems; tmpPos++)
                {
                    if (expressionItems[tmpPos].itemStartPosition == selectionStart)
                    {
                        break;
                    }
                }

                if (tmpPos != numberOfItems)
                {
                    // The typed character replaces a selection, or a placeholder that has not been
                    // entered yet. A placeholder that is already current receives the character
                    // instead.
                    if (selectionLength != 0 || (expressionItems[tmpPos].itemLength == 0 && currentItem != tmpPos))
                    {
                        RemoveItem(false);
                        selectionLength = 0;
                    }

                }

                // Spans that start at or past the insertion point and are not current move right;
                // spans covering the point, and the current span, grow. For example, with a
                // current span at (4,3), typing at 7 makes it (4,4), and a non-current span at 7
                // moves to 8.
                for (tmpPos = 0; tmpPos < numberOfItems; tmpPos++)
                {
                    if (expressionItems[tmpPos].itemStartPosition >= selectionStart && currentItem != tmpPos)
                    {
                        expressionItems[tmpPos].itemStartPosition = expressionItems[tmpPos].itemStartPosition + str.Length;    
                    }
                    else if (expressionItems[tmpPos].itemStartPosition + expressionItems[tmpPos].itemLength > selectionStart || currentItem == tmpPos)
                    {
                        expressionItems[tmpPos].itemLength = expressionItems[tmpPos].itemLength + str.Length;
                    }
                }

                expressionText = expressionText.Insert(selectionStart, str);

                // The cursor and selectionStart move past the inserted text.
                currentPosition = selectionStart + str.Length;
                selectionStart = selectionStart + str.Length;

            }

            /// <summary>
            /// Deletes forward at the cursor. A non-empty span starting there is only selected by
            /// the first call, through MoveRight, and removed by the next call through the
            /// selection branch. A placeholder starting there is removed at once. At the current
            /// span's end, the call steps out instead of deleting.
            /// </summary>
            public void DeleteChar()
            {
                int tmpPos;

                messageText = "";

                if (selectionLength == 0)
                {
                    if (currentItem != -1)
                    {
                        tmpPos = currentItem + 1;
                    }
                    else
                    {
                        tmpPos = 0;
                    }

                    // The clamp keeps the scan from starting past the live slots.
                    if (tmpPos > numberOfItems)
                    {
                        tmpPos = numberOfItems;
                    }
                    else
                    {
                        for (; tmpPos != numberOfItems; tmpPos++)
                        {
                            if (expressionItems[tmpPos].itemStartPosition == currentPosition)
                            {
                                break;
                            }
                        }
                    }

                    if (tmpPos == numberOfItems || currentItem == tmpPos)
                    {
                        // At the end of the text no character is removed.
                        if (expressionText.Length != currentPosition)
                        {  

                            if (currentItem != -1 && expressionItems[currentItem].itemStartPosition + expressionItems[currentItem].itemLength == currentPosition)
                            {
                                MoveRight();
                                return;
                            }

                            // Deleting a plain character inside a span needs a free-edit rule.
                            if (GetCurrentEditRule() != "FreeEdit" && GetCurrentEditRule() != "FreeEditNoInsert")
                            {
                                messageText = "Ez az elem szabadon nem szerkesztheto.";
                                return;
                            }
                            else
                            {
                                expressionText = expressionText.Remove(currentPosition, 1);
                            }
                        }

                        // Spans starting after the cursor move left by one, and spans covering the
                        // cursor shrink by one.
                        for (tmpPos = 0; tmpPos < numberOfItems; tmpPos++)
                        {
                            if (expressionItems[tmpPos].itemStartPosition > currentPosition)
                            {
                                expressionItems[tmpPos].itemStartPosition = expressionItems[tmpPos].itemStartPosition - 1;
                            }
                            else if (expressionItems[tmpPos].itemStartPosition + expressionItems[tmpPos].itemLength > currentPosition)
                            {
                                expressionItems[tmpPos].itemLength = expressionItems[tmpPos].itemLength - 1;
                            }
                        }

                        // Shrinking can make a parent coincide with its child, so the duplicate is
                        // pruned before MoveTo recomputes the current span.
                        RemoveDubledNestedItems();

                        MoveTo(currentPosition);
                        return;
                    }

                    if (expressionItems[tmpPos].itemLength != 0)
                    {
                        MoveRight();
                        return;
                    }
                    else
                    {
                        RemoveItem(false);
                        return;
                    }

                    

                }
                else
                {
                    // A selection is removed as a whole span, through the same path as typing over
                    // it.
                    RemoveItem(false);
                    selectionLength = 0;
                }
            }

        }
}
