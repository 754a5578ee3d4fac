// Stand-in for the CAD host's managed API (the host program can't be had here): commands, the
// document manager, system variables and the Editor. The Editor is the host's command line:
// messages go to standard output and answers are typed lines read from standard input.
// GetSelection selects every model-space entity that the filter admits, as if the user had
// typed ALL.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.Runtime
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
            GlobalName = globalName;
        }

        public string GlobalName { get; }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class Document
    {
        internal Document()
        {
            Editor = new Editor(Database);
        }

        public Database Database { get; } = new Database();
        public Editor Editor { get; }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; private set; } = new Document();

        /// <summary>Opens a new empty drawing, which becomes the active one.</summary>
        public Document Add(string templateFileName)
        {
            MdiActiveDocument = new Document();
            return MdiActiveDocument;
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        /// <summary>
        /// Only TEXTSTYLE exists in this stub, so reading any other name throws
        /// KeyNotFoundException and setting one adds it. AutoCAD has a fixed set of many system
        /// variables and rejects unknown names.
        /// </summary>
        private static readonly Dictionary<string, object> systemVariables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            ["TEXTSTYLE"] = "Standard"
        };

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static object GetSystemVariable(string name)
        {
            return systemVariables[name];
        }

        public static void SetSystemVariable(string name, object value)
        {
            systemVariables[name] = value;
        }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus
    {
        OK,
        Error,
        Cancel
    }

    public class SelectionFilter
    {
        public SelectionFilter(TypedValue[] value)
        {
            Values = value;
        }

        internal TypedValue[] Values { get; }
    }

    public class SelectedObject
    {
        internal SelectedObject(ObjectId id)
        {
            ObjectId = id;
        }

        public ObjectId ObjectId { get; }
    }

    public class SelectionSet : IEnumerable<SelectedObject>
    {
        private readonly List<SelectedObject> objects;

        internal SelectionSet(List<SelectedObject> objects)
        {
            this.objects = objects;
        }

        public int Count => objects.Count;

        public IEnumerator<SelectedObject> GetEnumerator()
        {
            return objects.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class PromptSelectionResult
    {
        public PromptStatus Status { get; internal set; }
        public SelectionSet Value { get; internal set; }
    }

    public class PromptPointOptions
    {
        public PromptPointOptions(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }

    public class PromptResult
    {
        public string StringResult { get; internal set; }
    }

    public class PromptPointResult : PromptResult
    {
        /// <summary>An answer that is not a point <c>x,y</c> is a cancelled pick: status Cancel, the origin here.</summary>
        public Point3d Value { get; internal set; }

        public PromptStatus Status { get; internal set; } = PromptStatus.Cancel;
    }

    public class Editor
    {
        private readonly Database database;

        internal Editor(Database database)
        {
            this.database = database;
        }

        public void WriteMessage(string message)
        {
            Console.Write(message);
        }

        public PromptResult GetString(string message)
        {
            Console.Write(message);
            return new PromptResult { StringResult = Console.ReadLine() };
        }

        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            PromptResult typed = GetString(options.Message);
            var result = new PromptPointResult { StringResult = typed.StringResult };
            string[] xy = (typed.StringResult ?? "").Split(',');
            if (xy.Length == 2
                && double.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out double x)
                && double.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double y))
            {
                result.Value = new Point3d(x, y, 0);
                result.Status = PromptStatus.OK;
            }
            return result;
        }

        /// <summary>
        /// AutoCAD prompts the user to pick objects. This stub instead takes every model-space
        /// entity whose DXF name is among the filter's DxfCode.Start values, and it ignores every
        /// other filter code.
        /// </summary>
        public PromptSelectionResult GetSelection(SelectionFilter filter)
        {
            string[] dxfNames = filter.Values.Where(v => v.TypeCode == (int)DxfCode.Start).Select(v => v.Value.ToString()).ToArray();
            var selected = new List<SelectedObject>();
            foreach (ObjectId id in database.ModelSpace)
            {
                if (dxfNames.Contains(((Entity)id.Target).DxfName, StringComparer.OrdinalIgnoreCase))
                {
                    selected.Add(new SelectedObject(id));
                }
            }
            return new PromptSelectionResult
            {
                Status = selected.Count > 0 ? PromptStatus.OK : PromptStatus.Error,
                Value = selected.Count > 0 ? new SelectionSet(selected) : null
            };
        }
    }
}
