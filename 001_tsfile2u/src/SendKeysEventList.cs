/*
 * Stores, for each lower-cased exe name, the key presses or window placements to run on each
 * SEND_KEY_EVENT, and turns keys and events into display text. SendKeysEventList maps exe name to
 * a SendKeysEventList4Exe, which maps event to a SendKeysList4Event, which keeps its SendKeysData
 * items in the order they were added. Entries are added one at a time through addEventKey, or
 * replaced as a block: getEventKeyTable flattens one exe into a DataTable for editing, and
 * commitDataTable clears that exe and rebuilds it from the rows. SendKeyEventCommon supplies the
 * event labels and key names used by the rows and by SendKeysData.ToString.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace tsfile2u
{
    /// <summary>
    /// Every method that takes an exe name lower-cases it first, so names differing only in case
    /// share one entry.
    /// </summary>
    class SendKeysEventList
    {
        /// <summary>
        /// Maps lower-cased exe name to its SendKeysEventList4Exe; it is a non-generic Hashtable,
        /// so values are cast on read.
        /// </summary>
        Hashtable hshEvent4Exe = new Hashtable();
        /// <summary>
        /// イベント用キーテーブルを取得
        /// </summary>
        /// <param name="exe_name"></param>
        /// <returns></returns>
        private SendKeysEventList4Exe getEvent4Exe(string exe_name)
        {
            // Get-or-create: an unknown name gets a new empty entry that is stored at once, so
            // this never returns null and any name passed to a lookup afterwards shows up in
            // getExeNameList.
            exe_name = exe_name.ToLower();
            if (hshEvent4Exe.ContainsKey(exe_name))
            {
                return (SendKeysEventList4Exe)hshEvent4Exe[exe_name];
            }
            SendKeysEventList4Exe evkey = new SendKeysEventList4Exe(exe_name);
            hshEvent4Exe[exe_name] = evkey;
            return evkey;
        }

        /// <summary>
        /// 登録している全てのexe名を取得
        /// </summary>
        /// <returns></returns>
        internal string[] getExeNameList()
        {
            // Snapshot of the names at this moment, in Hashtable order rather than sorted.
            string[] exelist = new string[hshEvent4Exe.Keys.Count];
            hshEvent4Exe.Keys.CopyTo(exelist, 0);
            return exelist;
        }

        /// <summary>
        /// 指定exe、イベントで実行するキーデータを取得
        /// </summary>
        /// <param name="exe_name"></param>
        /// <param name="send_event"></param>
        /// <returns></returns>
        internal SendKeysData[] getKeys4Event(string exe_name, SEND_KEY_EVENT send_event)
        {
            exe_name = exe_name.ToLower();
            // For an exe never registered, this stores an empty entry for it, and the result below
            // is an empty array rather than null.
            SendKeysEventList4Exe evkeys4exe = getEvent4Exe(exe_name);
            if (evkeys4exe == null)
            {
                return new SendKeysData[0];
            }
            // getEvent gives null when no key was ever added for this event, which also ends in an
            // empty array.
            SendKeysList4Event keyList = evkeys4exe.getEvent(send_event);
            if (keyList != null)
            {
                // The array is a copy, so the caller can iterate it while other threads add keys.
                return keyList.getSendDataList();
            }
            return new SendKeysData[0];
        }

        /// <summary>
        /// 表示用のDataTableを取得する
        /// </summary>
        /// <param name="exe_name"></param>
        /// <returns></returns>
        internal DataTable getEventKeyTable(string exe_name)
        {
            exe_name = exe_name.ToLower();
            SendKeysEventList4Exe evkeys4exe = getEvent4Exe(exe_name);
            // Layout: id is a unique auto-increment row number, event_id holds the enum value,
            // event_name its label, and key_data the SendKeysData object itself, so the edited
            // table can be passed straight back to commitDataTable.
            DataTable dtEvent = new DataTable();
            dtEvent.Columns.Add("id", typeof(int));
            dtEvent.Columns[0].Unique = true;
            dtEvent.Columns[0].AutoIncrement = true;
            dtEvent.Columns.Add("event_id", typeof(SEND_KEY_EVENT));
            dtEvent.Columns.Add("event_name", typeof(string));
            dtEvent.Columns.Add("key_data", typeof(SendKeysData));
            if (evkeys4exe != null)
            {
                // Rows come grouped by event in the order Enum.GetValues returns, and within one
                // event in the order keys were added; events with no list produce no rows.
                foreach (SEND_KEY_EVENT eventId in Enum.GetValues(typeof(SEND_KEY_EVENT)))
                {
                    SendKeysList4Event evKeys = evkeys4exe.getEvent(eventId);
                    if (evKeys == null)
                    {
                        continue;
                    }
                    foreach (SendKeysData keyData in evKeys.getSendDataList())
                    {
                        // One row per key action, so an event with three actions appears as three
                        // rows with the same event_id.
                        DataRow newrow = dtEvent.NewRow();
                        newrow["event_id"] = eventId;
                        newrow["event_name"] = evKeys.getEventString();
                        newrow["key_data"] = keyData;
                        dtEvent.Rows.Add(newrow);
                    }
                }
            }
            return dtEvent;
        }

        /// <summary>
        /// exe、イベントのデータを追加する
        /// </summary>
        /// <param name="exe_name"></param>
        /// <param name="ev_name"></param>
        /// <param name="key_data"></param>
        internal void addEventKey(string exe_name, string ev_name, SendKeysData key_data)
        {
            try
            {
                exe_name = exe_name.ToLower();
                // ev_name is compared with the enum identifier from ToString, not with the label
                // from getEventString; a name that matches no value adds nothing and raises no
                // error.
                foreach (SEND_KEY_EVENT eventId in Enum.GetValues(typeof(SEND_KEY_EVENT)))
                {
                    if (eventId.ToString() == ev_name)
                    {
                        this.addEventKey(exe_name, eventId, key_data);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, for example from a null exe_name, is only logged, so the caller
                // gets no sign that nothing was added.
                CommonLog.write_debug(@"イベントキー登録失敗", e);
            }
        }

        /// <summary>
        /// exe、イベントのデータを追加する
        /// </summary>
        /// <param name="exe_name"></param>
        /// <param name="ev"></param>
        /// <param name="key_data"></param>
        internal void addEventKey(string exe_name, SEND_KEY_EVENT ev, SendKeysData key_data)
        {
            exe_name = exe_name.ToLower();
            // getEvent4Exe already creates and stores a missing entry, so the exe is registered
            // from here on.
            SendKeysEventList4Exe evkeys4exe = getEvent4Exe(exe_name);
            if (evkeys4exe == null)
            {
                evkeys4exe = new SendKeysEventList4Exe(exe_name);
                hshEvent4Exe[exe_name] = evkeys4exe;
            }
            // addEvent creates the event's list on first use, so keys can be added for an event
            // that has none yet.
            evkeys4exe.addEvent(ev).addKeyData(key_data);
        }

        /// <summary>
        /// DataTableの情報からキーリストを実行する
        /// </summary>
        /// <param name="exe_name"></param>
        /// <param name="dtEventKeys"></param>
        internal void commitDataTable(string exe_name, DataTable dtEventKeys)
        {
            exe_name = exe_name.ToLower();
            SendKeysEventList4Exe evkeys4exe = getEvent4Exe(exe_name);
            // Replaces all of this exe's entries: existing lists are emptied before the rows are
            // read, so rows deleted from the table are gone afterwards.
            evkeys4exe.clear();
            foreach (DataRow r in dtEventKeys.Rows)
            {
                // Only event_id and key_data are read; id and event_name are for display and are
                // ignored. An empty cell fails the cast and throws here, leaving the exe with only
                // the rows read so far.
                SEND_KEY_EVENT ev = (SEND_KEY_EVENT)r["event_id"];
                evkeys4exe.addEvent(ev).addKeyData((SendKeysData)r["key_data"]);
            }
        }
        internal void clear()
        {
            // Drops the entries of every exe at once.
            hshEvent4Exe.Clear();
        }

        /// <summary>
        /// Per-exe table from SEND_KEY_EVENT to the list of actions for that event.
        /// </summary>
        private class SendKeysEventList4Exe
        {
            private String exe;
            private Hashtable hshKeys4Event = new Hashtable();
            internal SendKeysEventList4Exe(string exe_name)
            {
                this.exe = exe_name;
            }
            /// <summary>
            /// Get-or-create for one event's list; callers chain addKeyData onto the result.
            /// </summary>
            internal SendKeysList4Event addEvent(SEND_KEY_EVENT ev)
            {
                SendKeysList4Event keyList = getEvent(ev);
                if (keyList == null)
                {
                    keyList = new SendKeysList4Event(ev);
                    hshKeys4Event[ev] = keyList;
                }
                return keyList;
            }
            internal SendKeysList4Event getEvent(SEND_KEY_EVENT ev)
            {
                if (hshKeys4Event.ContainsKey(ev))
                {
                    return (SendKeysList4Event)hshKeys4Event[ev];
                }
                return null;
            }
            /// <summary>
            /// Snapshot of the events that currently have a list, in Hashtable order.
            /// </summary>
            internal SEND_KEY_EVENT[] getEvents()
            {
                SEND_KEY_EVENT[] evlist = new SEND_KEY_EVENT[hshKeys4Event.Keys.Count];
                hshKeys4Event.Keys.CopyTo(evlist, 0);
                return evlist;
            }
            internal void clear()
            {
                hshKeys4Event.Clear();
            }
        }
        /// <summary>
        /// Ordered actions for one event, with its display label computed once when the list is
        /// created.
        /// </summary>
        private class SendKeysList4Event
        {
            private SEND_KEY_EVENT ev;
            private String event_name;
            private ArrayList aryKeyData = new ArrayList();
            internal SendKeysList4Event(SEND_KEY_EVENT event_type)
            {
                ev = event_type;
                // An event with no label in getEventString stores an empty string here, which is
                // what event_name then shows.
                event_name = SendKeyEventCommon.getEventString(event_type);
            }
            internal void addKeyData(SendKeysData key_data)
            {
                // aryKeyData itself is the lock object, so an add and a snapshot on different
                // threads never interleave.
                lock (aryKeyData)
                {
                    aryKeyData.Add(key_data);
                }
            }
            internal SendKeysData[] getSendDataList()
            {
                SendKeysData[] dl;
                lock (aryKeyData)
                {
                    // ToArray copies into a new typed array, so keys added later do not appear in
                    // an array already returned.
                    dl = (SendKeysData[])aryKeyData.ToArray(typeof(SendKeysData));
                }
                return dl;
            }
            internal string getEventString()
            {
                return this.event_name;
            }
        }
        /// <summary>
        /// One action: a key press (KEY) or a window placement (WINDOW_POS); type tells which
        /// fields carry meaning.
        /// </summary>
        internal class SendKeysData
        {
            internal enum SEND_KEY_TYPE
            {
                NONE,
                KEY,
                WINDOW_POS
            }
            internal SEND_KEY_TYPE type;
            /// <summary>
            /// Created with one element; the key property reads element 0.
            /// </summary>
            internal Keys[] keys = new Keys[1];
            internal Keys key
            {
                get
                {
                    return keys[0];
                }
            }
            internal Point pos;
            internal Size size;
            internal bool topmost;
            internal SendKeysData()
            {
                // NONE leaves keys[0] at the default Keys value, Keys.None, and ToString gives
                // "unknown data".
                this.type = SEND_KEY_TYPE.NONE;
            }
            internal SendKeysData(Keys key)
            {
                this.type = SEND_KEY_TYPE.KEY;
                this.keys[0] = key;
            }
            /// <summary>
            /// Window placement: the values are stored as given with no range check, and the key
            /// slot is set to Keys.None.
            /// </summary>
            internal SendKeysData(int x, int y, int width, int height, bool move_top)
            {
                this.type = SEND_KEY_TYPE.WINDOW_POS;
                this.pos = new Point(x, y);
                this.size = new Size(width, height);
                this.topmost = move_top;
                this.keys[0] = Keys.None;
            }
            /// <summary>
            /// Display text: KEY shows the key name with modifier prefixes via getKeyFullString;
            /// WINDOW_POS with 0, 0, 640, 480, true gives "pos=0,0 size=640,480 最前面に移動".
            /// </summary>
            public override string ToString()
            {
                switch (this.type)
                {
                    case SEND_KEY_TYPE.KEY:
                        return SendKeyEventCommon.getKeyFullString(this.key);
                    case SEND_KEY_TYPE.WINDOW_POS:
                        return "pos=" + pos.X + "," + pos.Y + " size=" + size.Width + "," + size.Height + (topmost ? " 最前面に移動" : "");
                    default:
                        break;
                }
                return "unknown data";
            }
        }
    }
    /// <summary>
    /// Static text helpers shared by the event lists and SendKeysData.
    /// </summary>
    class SendKeyEventCommon
    {
        internal static String getEventString(SEND_KEY_EVENT ev)
        {
            switch (ev)
            {
                case SEND_KEY_EVENT.PLAY_START:    return "再生開始";
                case SEND_KEY_EVENT.PLAY_END:      return "再生終了";
                case SEND_KEY_EVENT.PAUSE_START:   return "一時停止";
                case SEND_KEY_EVENT.PAUSE_END:     return "一時停止解除";
                case SEND_KEY_EVENT.SEEK_END:      return "シーク終了";
                case SEND_KEY_EVENT.MAXMIZE:       return "最大化";
                case SEND_KEY_EVENT.NORMALIZE:     return "最大化解除";
                case SEND_KEY_EVENT.PLAY_START_1SEC: return "再生開始1秒後";
                case SEND_KEY_EVENT.PLAY_START_2SEC: return "再生開始2秒後";
                case SEND_KEY_EVENT.PLAY_START_3SEC: return "再生開始3秒後";
                case SEND_KEY_EVENT.PLAY_START_4SEC: return "再生開始4秒後";
                case SEND_KEY_EVENT.PLAY_START_5SEC: return "再生開始5秒後";
                case SEND_KEY_EVENT.BEFORE_START: return "視聴開始";
                case SEND_KEY_EVENT.AFTER_END:    return "視聴終了";
            }
            // Any event without a case above yields an empty string.
            return "";
        }
        internal static string getKeyFullString(Keys key)
        {
            // A value whose key-code part is None yields an empty string even with modifiers set,
            // so a bare Ctrl shows nothing.
            string keycodestring = getKeyCodeString(key);
            if (keycodestring == "")
            {
                return "";
            }
            // Prefixes always come in the order Shift, Ctrl, Alt; CommonMethod.isKeyMod decides
            // which of them are added.
            string mod = "";
            if (CommonMethod.isKeyMod(key, Keys.Shift)) mod += "Shift+";
            if (CommonMethod.isKeyMod(key, Keys.Control)) mod += "Ctrl+";
            if (CommonMethod.isKeyMod(key, Keys.Alt)) mod += "Alt+";
            return mod + keycodestring;
        }
        internal static String getKeyCodeString(Keys key)
        {
            // Masking with Keys.KeyCode strips the modifier bits, so Keys.Shift | Keys.A is looked
            // up as Keys.A.
            Keys kCode = key & Keys.KeyCode;
            switch (kCode)
            {
                case Keys.None:
                    {
                        return "";
                    }
                // Keys.Return and Keys.Enter share one value, as do Prior/PageUp and
                // Next/PageDown, so each case covers both names.
                case Keys.Return:
                    {
                        return "Enter";
                    }
                case Keys.Back:
                    {
                        return "BS";
                    }
                case Keys.Escape:
                    {
                        return "Esc";
                    }
                case Keys.Prior:
                    {
                        return "PgUp";
                    }
                case Keys.Next:
                    {
                        return "PgDown";
                    }
                case Keys.Left:
                    {
                        return "←";
                    }
                case Keys.Up:
                    {
                        return "↑";
                    }
                case Keys.Right:
                    {
                        return "→";
                    }
                case Keys.Down:
                    {
                        return "↓";
                    }
                case Keys.D0:
                    {
                        return "0";
                    }
                case Keys.D1:
                    {
                        return "1";
                    }
                case Keys.D2:
                    {
                        return "2";
                    }
                case Keys.D3:
                    {
                        return "3";
                    }
                case Keys.D4:
                    {
                        return "4";
                    }
                case Keys.D5:
                    {
                        return "5";
                    }
                case Keys.D6:
                    {
                        return "6";
                    }
                case Keys.D7:
                    {
                        return "7";
                    }
                case Keys.D8:
                    {
                        return "8";
                    }
                case Keys.D9:
                    {
                        return "9";
                    }
                // Numeric-keypad operators map to their symbols, while keypad digits get a "Num"
                // prefix to keep them apart from the top-row digits.
                case Keys.Multiply:
                    {
                        return "*";
                    }
                case Keys.Add:
                    {
                        return "+";
                    }
                case Keys.Subtract:
                    {
                        return "-";
                    }
                case Keys.Decimal:
                    {
                        return ".";
                    }
                case Keys.Divide:
                    {
                        return "/";
                    }
                case Keys.NumPad0:
                    {
                        return "Num0";
                    }
                case Keys.NumPad1:
                    {
                        return "Num1";
                    }
                case Keys.NumPad2:
                    {
                        return "Num2";
                    }
                case Keys.NumPad3:
                    {
                        return "Num3";
                    }
                case Keys.NumPad4:
                    {
                        return "Num4";
                    }
                case Keys.NumPad5:
                    {
                        return "Num5";
                    }
                case Keys.NumPad6:
                    {
                        return "Num6";
                    }
                case Keys.NumPad7:
                    {
                        return "Num7";
                    }
                case Keys.NumPad8:
                    {
                        return "Num8";
                    }
                case Keys.NumPad9:
                    {
                        return "Num9";
                    }
                default:
                    // Any other key falls back to its enum name, so Keys.F5 gives "F5" and Keys.A
                    // gives "A".
                    return kCode.ToString();
            }
        }
    }
}
