// Stand-in for the Utage visual-novel engine's scenario player (AdvEngine and its commands), with only
// the members that the game's scripts call. It reads a tab-separated scenario (a header row naming
// Command, Arg1 … Arg6, Text; a Command starting with * is a label) and plays one row a frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Utage
{
    public enum AdvColumnName { Command, Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Text }

    public class StringGridRow
    {
        internal readonly Dictionary<AdvColumnName, string> cells = new Dictionary<AdvColumnName, string>();
        internal string this[AdvColumnName column] { get { string s; return cells.TryGetValue(column, out s) ? s : string.Empty; } }
    }

    /// <summary>
    /// Empty in this stub, while Utage's AdvSettingDataManager holds the scenario's setting data;
    /// LoadChapter passes a new empty one to Create for each row.
    /// </summary>
    public class AdvSettingDataManager { }

    public static class AdvParser
    {
        /// <summary>The default for an empty cell, else the cell converted; a cell that doesn't convert throws.</summary>
        public static T ParseCellOptional<T>(StringGridRow row, AdvColumnName column, T defaultVal)
        {
            string cell = row[column];
            if (string.IsNullOrEmpty(cell)) return defaultVal;
            return (T)Convert.ChangeType(cell, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    public abstract class AdvCommand
    {
        protected AdvCommand(StringGridRow row) { RowData = row; }
        public StringGridRow RowData { get; private set; }
        public abstract void DoCommand(AdvEngine engine);
        /// <summary>True while the command holds the next row.</summary>
        public virtual bool Wait(AdvEngine engine) { return false; }
    }

    public static class AdvCommandParser
    {
        public delegate void CreateCustomCommandFromID(string id, StringGridRow row, AdvSettingDataManager dataManager, ref AdvCommand command);
        public static CreateCustomCommandFromID OnCreateCustomCommnadFromID;

        internal static AdvCommand Create(string id, StringGridRow row, AdvSettingDataManager setting)
        {
            switch (id)
            {
                case "SendMessage": return new AdvCommandSendMessage(row);
                case "Wait": return new AdvCommandWait(row);
                case "Sprite": return new AdvCommandSprite(row);
                case "SpriteOff": return new AdvCommandSpriteOff(row);
                case "Selection": return new AdvCommandSelection(row);
                case "Jump": return new AdvCommandJump(row);
                case "EndScenario": return new AdvCommandEndScenario(row);
            }
            AdvCommand command = null;
            if (OnCreateCustomCommnadFromID != null) OnCreateCustomCommnadFromID(id, row, setting, ref command);
            return command;
        }
    }

    /// <summary>Name from Arg1, then Arg2 … Arg5 and Text (null when empty). Sends "OnDoCommand" and then "OnWait" with itself to the engine's target, and waits while IsWait.</summary>
    public class AdvCommandSendMessage : AdvCommand
    {
        public string Name, Arg2, Arg3, Arg4, Arg5, Text;
        public bool IsWait = true;

        public AdvCommandSendMessage(StringGridRow row) : base(row)
        {
            Name = row[AdvColumnName.Arg1];
            Arg2 = Cell(row, AdvColumnName.Arg2);
            Arg3 = Cell(row, AdvColumnName.Arg3);
            Arg4 = Cell(row, AdvColumnName.Arg4);
            Arg5 = Cell(row, AdvColumnName.Arg5);
            Text = Cell(row, AdvColumnName.Text);
        }

        // An empty cell gives null.
        static string Cell(StringGridRow row, AdvColumnName column) { return row[column].Length == 0 ? null : row[column]; }

        public override void DoCommand(AdvEngine engine)
        {
            IsWait = true;
            engine.sendMessageTarget.SendMessage("OnDoCommand", this);
            engine.sendMessageTarget.SendMessage("OnWait", this);
        }

        public override bool Wait(AdvEngine engine) { return IsWait; }
    }

    class AdvCommandWait : AdvCommand
    {
        float time;
        public AdvCommandWait(StringGridRow row) : base(row) { }
        public override void DoCommand(AdvEngine engine) { time = 0; }
        public override bool Wait(AdvEngine engine)
        {
            time += Time.deltaTime;
            return time < AdvParser.ParseCellOptional<float>(RowData, AdvColumnName.Arg1, 0f);
        }
    }

    class AdvCommandSprite : AdvCommand
    {
        public AdvCommandSprite(StringGridRow row) : base(row) { }
        public override void DoCommand(AdvEngine engine)
        {
            engine.DrawGraphic(RowData[AdvColumnName.Arg1], RowData[AdvColumnName.Arg2], new Vector2(
                AdvParser.ParseCellOptional<float>(RowData, AdvColumnName.Arg3, 1f),
                AdvParser.ParseCellOptional<float>(RowData, AdvColumnName.Arg4, 1f)));
        }
    }

    class AdvCommandSpriteOff : AdvCommand
    {
        public AdvCommandSpriteOff(StringGridRow row) : base(row) { }
        public override void DoCommand(AdvEngine engine) { engine.HideGraphic(RowData[AdvColumnName.Arg1]); }
    }

    /// <summary>One choice (Text) jumping to the label in Arg1; the choices in a row wait together for a tap.</summary>
    class AdvCommandSelection : AdvCommand
    {
        public AdvCommandSelection(StringGridRow row) : base(row) { }
        public override void DoCommand(AdvEngine engine)
        {
            engine.SelectionManager.Add(RowData[AdvColumnName.Text], RowData[AdvColumnName.Arg1]);
        }
        public override bool Wait(AdvEngine engine)
        {
            return !(engine.NextCommand is AdvCommandSelection) && engine.SelectionManager.WaitForChoice(engine);
        }
    }

    class AdvCommandJump : AdvCommand
    {
        public AdvCommandJump(StringGridRow row) : base(row) { }
        public override void DoCommand(AdvEngine engine) { engine.JumpScenario(RowData[AdvColumnName.Arg1]); }
    }

    class AdvCommandEndScenario : AdvCommand
    {
        public AdvCommandEndScenario(StringGridRow row) : base(row) { }
        public override void DoCommand(AdvEngine engine) { engine.EndScenario(); }
    }

    public abstract class AdvCustomCommandManager : MonoBehaviour
    {
        public abstract void OnBootInit();
        public abstract void OnClear();
    }

    /// <summary>
    /// Holds only a camera in this stub, unlike Utage's AdvGraphicManager, which also manages the
    /// graphic layers.
    /// </summary>
    public class AdvGraphicManager
    {
        public Camera Camera;
    }

    public class AdvEngine : MonoBehaviour
    {
        /// <summary>The scenario file that boot reads, and the object that SendMessage rows talk to.</summary>
        public string scenarioPath;
        public GameObject sendMessageTarget;
        public AdvGraphicManager GraphicManager = new AdvGraphicManager();

        readonly List<AdvCommand> commands = new List<AdvCommand>();
        readonly Dictionary<string, int> labels = new Dictionary<string, int>();
        readonly Dictionary<string, GraphicInfoList> graphics = new Dictionary<string, GraphicInfoList>();
        AdvGraphicObject graphic;
        AdvCommand current;
        bool booted, playing;
        string startLabel;
        int index;

        public bool IsWaitBootLoading { get { return !booted; } }
        public bool IsEndScenario { get; private set; }
        public AdvSelectionManager SelectionManager { get { return GetComponentInChildren<AdvSelectionManager>(); } }
        internal AdvCommand NextCommand { get { return index < commands.Count ? commands[index] : null; } }

        void Update()
        {
            if (!booted)
            {
                foreach (AdvCustomCommandManager m in GetComponentsInChildren<AdvCustomCommandManager>()) m.OnBootInit();
                LoadChapter(scenarioPath);
                booted = true;
                if (startLabel != null) Begin();
                return;
            }
            AssetFileManager.Step();
            if (!playing) return;
            if (current != null)
            {
                if (current.Wait(this)) return;
                current = null;
            }
            if (index >= commands.Count) { EndScenario(); return; }
            current = commands[index++];
            current.DoCommand(this);
        }

        /// <summary>Adds a scenario file's rows and labels; the files its cells name are queued for loading.</summary>
        public void LoadChapter(string path)
        {
            AssetFileManager.root = Path.GetDirectoryName(Path.GetFullPath(path));
            string[] lines = File.ReadAllLines(path);
            string[] header = lines[0].Split('\t');
            foreach (string line in lines.Skip(1))
            {
                var row = new StringGridRow();
                string[] cells = line.Split('\t');
                for (int i = 0; i < cells.Length && i < header.Length; i++)
                {
                    AdvColumnName column;
                    if (!Enum.TryParse(header[i], out column)) continue;
                    row.cells[column] = cells[i];
                    if (cells[i].Length > 0 && File.Exists(Path.Combine(AssetFileManager.root, cells[i]))) AssetFileManager.Load(cells[i]);
                }
                string id = row[AdvColumnName.Command];
                if (id.Length == 0) continue;
                if (id.StartsWith("*")) { labels[id.Substring(1)] = commands.Count; continue; }
                AdvCommand command = AdvCommandParser.Create(id, row, new AdvSettingDataManager());
                if (command == null) Debug.LogError("Unknown command: " + id);
                else commands.Add(command);
            }
        }

        /// <summary>Plays the story from the top, or from a label, once booted.</summary>
        public void StartGame(string label = "")
        {
            startLabel = label ?? string.Empty;
            if (booted) Begin();
        }

        void Begin()
        {
            foreach (AdvCustomCommandManager m in GetComponentsInChildren<AdvCustomCommandManager>()) m.OnClear();
            playing = true;
            IsEndScenario = false;
            if (startLabel.Length == 0) { index = 0; current = null; }
            else JumpScenario(startLabel);
        }

        public void JumpScenario(string label)
        {
            label = label.TrimStart('*');
            if (!labels.ContainsKey(label)) { Debug.LogError("Unknown label: " + label); return; }
            index = labels[label];
            current = null;
        }

        internal void EndScenario() { playing = false; current = null; IsEndScenario = true; }

        /// <summary>
        /// In this stub a quick save is only the next row's index written as text, one file per
        /// scene name; Utage's quick save also keeps the scenario's state, such as its parameters.
        /// </summary>
        string QuickSavePath { get { return Path.Combine(Application.persistentDataPath, "QuickSave " + Application.loadedLevelName + ".txt"); } }

        /// <summary>Keeps the story's position (the next row) in a file, one per chapter scene.</summary>
        public void QuickSave() { File.WriteAllText(QuickSavePath, index.ToString(CultureInfo.InvariantCulture)); }

        /// <summary>Resumes at the quick save when there is one.</summary>
        public void QuickLoad()
        {
            if (!File.Exists(QuickSavePath)) return;
            index = int.Parse(File.ReadAllText(QuickSavePath), CultureInfo.InvariantCulture);
            current = null;
            playing = true;
            IsEndScenario = false;
        }

        public void DeleteQuickSave() { File.Delete(QuickSavePath); }

        internal void DrawGraphic(string file, string fileType, Vector2 scale)
        {
            GraphicInfoList list;
            if (!graphics.TryGetValue(file, out list))
                graphics[file] = list = new GraphicInfoList { Main = new GraphicInfo { File = AssetFileManager.GetFileCreateIfMissing(file), Scale = scale } };
            if (graphic == null)
            {
                Type type = null;
                if (AdvGraphicObjectFactory.CallbackCreateCustom != null) AdvGraphicObjectFactory.CallbackCreateCustom(fileType, ref type);
                if (type == null) { Debug.LogError("No graphic object for file type: " + fileType); return; }
                graphic = (AdvGraphicObject)UtageToolKit.AddChild(transform, new GameObject(fileType)).AddComponent(type);
                graphic.Engine = this;
                graphic.OnInit();
            }
            graphic.OnDraw(list, 0);
            graphic.Graphic = list;
        }

        internal void HideGraphic(string file)
        {
            if (graphic == null || graphic.Graphic.Main.File.FileName != file) return;
            graphic.OnFadeOut(0);
            graphic = null;
        }
    }

    /// <summary>Shows the choices of Selection rows as copies of a button prefab and jumps on a tap.</summary>
    public class AdvSelectionManager : MonoBehaviour
    {
        public Transform content;
        public GameObject prefab;
        readonly List<KeyValuePair<string, string>> choices = new List<KeyValuePair<string, string>>();
        bool shown;

        internal void Add(string text, string label) { choices.Add(new KeyValuePair<string, string>(text, label)); }

        internal bool WaitForChoice(AdvEngine engine)
        {
            if (choices.Count == 0) return false;
            if (shown) return true;
            shown = true;
            foreach (var choice in choices.ToList())
            {
                GameObject button = UtageToolKit.AddChildPrefab(content, prefab);
                button.name = prefab.name + content.childCount;
                button.GetComponentInChildren<UnityEngine.UI.Text>().text = choice.Key;
                button.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
                {
                    UtageToolKit.DestroyChildren(content);
                    choices.Clear();
                    shown = false;
                    engine.JumpScenario(choice.Value);
                });
            }
            return true;
        }
    }

    /// <summary>
    /// Both message-window types are empty in this stub, while Utage's ones show the scenario's
    /// text.
    /// </summary>
    public class AdvMessageWindowManager : MonoBehaviour { }
    public class AdvMessageWindow { }
}
