/*
 * Tracks the open-element stack of an XML filter so the filter can ask, at the current position,
 * which whitespace handling applies, which context string and comments are in effect, and whether
 * the content is structural or inside inline markup. Stack holds StackEntry objects, one per
 * element opened by Push and closed by Pop, plus base values used when no element is open. Each
 * StackEntry keeps its own structural whitespace mode and a nested stack of inline whitespace
 * overrides, which Stack reaches through PushInlineWSHandling and PopInlineWSHandling. Inline
 * calls made with no element open first create a placeholder entry, which Count hides and which is
 * removed once its inline stack empties.
 */
namespace RentaZo.DocConverters.XML {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using RentaZo.Common;

    /// <summary>
    /// One open element: its name and source position, the context and comment attached to its
    /// content, and its structural and inline whitespace modes.
    /// </summary>
    internal class StackEntry {
        private string context = "";
        private string comment = "";

        /// <summary>
        /// One inline override; name is what PopInlineWSHandling matches on, and type is stored
        /// after an Inherit argument has been resolved.
        /// </summary>
        private class InlineWSEntry{
            public string name;
            public WSHandlingType type;
        }
        /// <summary>
        /// Innermost override is last; when empty, the content is structural and WSHandling falls
        /// back to structuralWSHandling.
        /// </summary>
        private List<InlineWSEntry> inlineWSStack = new List<InlineWSEntry>();

        private string name;
        private int line;
        private int column;
        private WSHandlingType structuralWSHandling;

        public StackEntry(string name, int line, int column) {
            this.name = name;
            this.line = line;
            this.column = column;
        }


        public string Name {get{return name;}}
        public int Line {get{return line;}}
        public int Column {get{return column;}}

        public string Context {
            get { return context; }
            set { context = value;  }
        }
        public string Comment {
            get { return comment; }
            set { comment = value; }
        }

        public WSHandlingType StructuralWSHandling {
            get { return structuralWSHandling; }
            set { structuralWSHandling = value; }
        }

        /// <summary>
        /// Effective mode is the innermost inline override if there is one, otherwise the element's
        /// structural mode.
        /// </summary>
        public WSHandlingType WSHandling {
            get {
                if(inlineWSStack.Count == 0)
                    return structuralWSHandling;
                else
                    return inlineWSStack[inlineWSStack.Count - 1].type;
            }
        }

        public override string ToString() {
            return name + " Ln: " + line + " Col: " + column;
        }

        /// <summary>
        /// Inherit copies the currently effective mode, so an override nested inside a Preserve
        /// override is also Preserve. A type outside the three listed cases leaves e.type at the
        /// enum's default value.
        /// </summary>
        internal void AddInlineWSHandling(string name, WSHandlingType type) {
            InlineWSEntry e = new InlineWSEntry();
            switch(type){
                case WSHandlingType.Inherit:
                    if(inlineWSStack.Count != 0)
                        e.type = WSHandling;
                    else
                        e.type = this.structuralWSHandling;
                    break;
                case WSHandlingType.Preserve:
                case WSHandlingType.Normalize:
                    e.type = type;
                    break;
            }
            e.name = name;
            inlineWSStack.Add(e);
        }

        /// <summary>
        /// Unwinds to the most recent entry with this name, discarding any unmatched entries above
        /// it, then removes that entry. Example: [b, i, u] popped with "i" leaves [b] and returns
        /// false, while a name not on the stack empties it and returns true. The result reports
        /// whether no inline overrides remain.
        /// </summary>
        internal bool PopInlineWSHandling(string name) {
            while(inlineWSStack.Count > 0 && inlineWSStack[inlineWSStack.Count - 1].name != name)
                inlineWSStack.RemoveAt(inlineWSStack.Count - 1);

            if(inlineWSStack.Count > 0 && inlineWSStack[inlineWSStack.Count - 1].name == name)
                inlineWSStack.RemoveAt(inlineWSStack.Count - 1);

            return inlineWSStack.Count == 0;
        }

        public bool IsStructuralContent {
            get { return inlineWSStack.Count == 0;  }
        }
    }

    /// <summary>
    /// Open elements with the outermost first; the base fields act as the level below the first
    /// element.
    /// </summary>
    public class Stack {
        private List<StackEntry> stack = new List<StackEntry>();
        private WSHandlingType baseWSHandling;
        private string baseContext = "";
        private string baseComment = "";
        /// <summary>
        /// When false, every whitespace query and every Inherit push resolve to Preserve, whatever
        /// the base or element settings are.
        /// </summary>
        private bool normalize;

        /// <summary>
        /// Name of the placeholder entry pushed by PushInlineWSHandling; Count compares the bottom
        /// entry's name against it.
        /// </summary>
        string dummytagname = null;

        public Stack(WSHandlingType baseWSHandling, bool normalize) {
            this.baseWSHandling = baseWSHandling;
            this.normalize = normalize;
        }

        /// <summary>
        /// The actual number of elements on the stack. If we added a dummy element for PreserveRaw parsing,
        /// it won't be counted.
        /// </summary>
        public int Count {
            get {
                if(stack.Count > 0 && stack[0].Name == dummytagname)
                    return stack.Count - 1;
                else
                    return stack.Count;
            }
        }

        /// <summary>
        /// Innermost entry's name, or null when nothing is on the stack; a placeholder entry is
        /// reported here like any other.
        /// </summary>
        public string TopTagName {
            get {
                if(stack.Count > 0)
                    return stack[stack.Count - 1].Name;
                else
                    return null;
            }
        }

        /// <summary>
        /// Line and column below both report 0 when the stack is empty.
        /// </summary>
        public int TopTagLine {
            get {
                if(stack.Count > 0)
                    return stack[stack.Count - 1].Line;
                else
                    return 0;
            }
        }

        public int TopTagColumn {
            get {
                if(stack.Count > 0)
                    return stack[stack.Count - 1].Column;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Nearest non-empty context, searched from the innermost entry outward; baseContext is
        /// consulted only when no entry is open, so an open stack with no contexts yields an empty
        /// string.
        /// </summary>
        public string Context {
            get {
                if(stack.Count == 0)
                    return baseContext;
                for(int i = stack.Count - 1; i >= 0; i--) {
                    if (!string.IsNullOrEmpty(stack[i].Context))
                        return stack[i].Context;
                }
                return "";
            }
        }

        /// <summary>
        /// Joins every non-empty entry comment from outermost to innermost, each followed by a
        /// newline; baseComment is left out once any entry is open.
        /// </summary>
        public string Comment {
            get {
                if(stack.Count == 0)
                    return baseComment;
                StringBuilder sb = new StringBuilder();
                for(int i = 0; i < stack.Count; i++) {
                    if (!string.IsNullOrEmpty(stack[i].Comment))
                        sb.Append(stack[i].Comment + Environment.NewLine);
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Resolution order: normalize off forces Preserve, an empty stack uses baseWSHandling,
        /// otherwise the top entry's effective mode, inline overrides included.
        /// </summary>
        public WSHandlingType WSHandlingType {
            get {
                WSHandlingType t = WSHandlingType.Inherit;

                if (!normalize)
                    t = WSHandlingType.Preserve;
                else if(stack.Count == 0)
                    t = baseWSHandling;
                else
                    t = stack[stack.Count - 1].WSHandling;

                // An unresolved Inherit is reported through ProcessingNoncriticalException.Throw.
                if(t == WSHandlingType.Inherit)
                    AsyncProcessingBase.ProcessingNoncriticalException.Throw("Inherit as a wshandlingtype is not valid");

                return t;
            }
        }
        
        /// <summary>
        /// Inline overrides need an entry to live on, so with no element open a placeholder is
        /// pushed first; the override is then attached to the innermost entry.
        /// </summary>
        public void PushInlineWSHandling(string name, WSHandlingType type) {
            if(this.stack.Count == 0) {
                dummytagname = new System.Guid().ToString();
                Push(dummytagname, 0, 0, WSHandlingType.Inherit);
            }
            stack[stack.Count - 1].AddInlineWSHandling(name, type);
        }

        /// <summary>
        /// After the named override is unwound, the top entry is dropped only if it is the
        /// placeholder and has no overrides left; real elements are removed only by Pop.
        /// </summary>
        public void PopInlineWSHandling(string name) {
            if(this.stack.Count == 0)
                return;
            if(stack[stack.Count - 1].PopInlineWSHandling(name) && stack[stack.Count - 1].Name == dummytagname) 
                stack.RemoveAt(stack.Count - 1);
        }

        /// <summary>
        /// Inherit copies the parent's structural mode, not its inline override, so an inline
        /// Preserve does not carry into a child element's structural setting.
        /// </summary>
        public void Push(string name, int line, int column, WSHandlingType wstype) {
            StackEntry e = new StackEntry(name, line, column);

            switch(wstype) {
                case WSHandlingType.Inherit:
                    if(!normalize)
                        e.StructuralWSHandling = WSHandlingType.Preserve;
                    else if(stack.Count == 0)
                        e.StructuralWSHandling = baseWSHandling;
                    else {
                        e.StructuralWSHandling = stack[stack.Count - 1].StructuralWSHandling;
                    }
                    break;

                case WSHandlingType.Preserve:
                case WSHandlingType.Normalize:
                    e.StructuralWSHandling = wstype;
                    break;
            }

            stack.Add(e);
        }

        /// <summary>
        /// Guarded by Count rather than the raw list size, so a placeholder left alone at the
        /// bottom is not removed here.
        /// </summary>
        public void Pop() {
            if(Count > 0)
                stack.RemoveAt(stack.Count - 1);
        }

        /// <returns>
        /// true, if the content is the first tag body segment
        /// </returns>
        public bool SetContextForContent(string context) {
            // Checked before assigning and against the effective context, so true means no open
            // level, ancestors included, had a context yet.
            bool first = string.IsNullOrEmpty(Context);

            if(stack.Count == 0)
                baseContext = context;
            else
                stack[stack.Count - 1].Context = context;

            return first;
        }

        /// <returns>true, if the content is the first tag body segment</returns>
        public bool SetContextForContentAndSibling(string context) {
            // Also writes the level below the top, or baseContext when one element is open, so
            // that after the current element is popped its following siblings still see this
            // context.
            bool first = string.IsNullOrEmpty(Context);

            if(stack.Count == 0)
                baseContext = context;
            else if(stack.Count == 1) {
                stack[stack.Count - 1].Context = context;
                baseContext = context;
            } else {
                stack[stack.Count - 1].Context = context;
                stack[stack.Count - 2].Context = context;
            }

            return first;
        }

        /// <summary>
        /// Same targets as SetContextForContentAndSibling, but comments accumulate: each level gets
        /// a newline separator before the new text if it already had a comment.
        /// </summary>
        public void AddCommentForContentAndSibling(string comment) {
            if(stack.Count == 0) {
                if (!string.IsNullOrEmpty(baseComment))
                    baseComment += Environment.NewLine;
                baseComment += comment;
            } else if(stack.Count == 1) {
                if (!string.IsNullOrEmpty(stack[stack.Count - 1].Comment))
                    stack[stack.Count - 1].Comment += Environment.NewLine;
                stack[stack.Count - 1].Comment += comment;
                if (!string.IsNullOrEmpty(baseComment))
                    baseComment += Environment.NewLine;
                baseComment += comment;
            } else {
                if (!string.IsNullOrEmpty(stack[stack.Count - 1].Comment))
                    stack[stack.Count - 1].Comment += Environment.NewLine;
                stack[stack.Count - 1].Comment += comment;
                if (!string.IsNullOrEmpty(stack[stack.Count - 2].Comment))
                    stack[stack.Count - 2].Comment += Environment.NewLine;
                stack[stack.Count - 2].Comment += comment;
            }
        }

        /// <summary>
        /// Appends only to the innermost level, or to baseComment when nothing is open, adding a
        /// newline first if that level already had a comment.
        /// </summary>
        public void AddCommentForContent(string comment) {
            if(stack.Count == 0) {
                if (!string.IsNullOrEmpty(baseComment))
                    baseComment += Environment.NewLine;
                baseComment += comment;
            } else {
                if (!string.IsNullOrEmpty(stack[stack.Count - 1].Comment))
                    stack[stack.Count - 1].Comment += Environment.NewLine;
                stack[stack.Count - 1].Comment += comment;
            }
        }

        /// <summary>
        /// True at top level, or when the innermost entry has no inline overrides.
        /// </summary>
        public bool IsStructuralContent {
            get {
                if(stack.Count == 0)
                    return true;
                return stack[stack.Count - 1].IsStructuralContent;
            }
        }
    }
}
