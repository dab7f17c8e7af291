using System;
using System.Windows.Forms;

namespace RentaZo.Common
{
    /// <summary>
    /// Shows the given cursor until disposed, then brings back the one shown before.
    /// </summary>
    public class CursorChanger : IDisposable
    {
        private Cursor previous;

        public CursorChanger(Cursor cursor)
        {
            previous = Cursor.Current;
            Cursor.Current = cursor;
        }

        public void Dispose()
        {
            Cursor.Current = previous;
        }
    }
}
