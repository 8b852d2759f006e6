using System;
using System.Reflection;

namespace Raldevex
{
    /// <summary>
    /// Reads one binary table file by invoking every public method whose name starts with
    /// "ReadFile_". Each such method must take a single BinTable argument and return bool.
    /// </summary>
    public class BinReader : IDisposable
    {
        private CallbackBinReader m_Callback;
        public void Dispose()
        {
        }

        public void SetCallback(CallbackBinReader func)
        {
            this.m_Callback = func;
        }

        /// <summary>
        /// Returns false when the table cannot be created. Otherwise it returns true only if every
        /// reader returns true.
        /// </summary>
        public bool ReadFile(string file_path)
        {
            BinTable table = BinTable.Create(file_path);
            if (table == null) return false;

            bool ret = true;
            foreach (MethodInfo method in typeof(BinReader).GetMethods())
            {
                if (method.Name.StartsWith("ReadFile_"))
                {
                    // Every reader runs, even after one returns false. GetMethods gives no
                    // guaranteed order, so which reader fails first does not matter.
                    ret = (bool)method.Invoke(this, new object[] { table }) && ret;
                }
            }
            if (m_Callback != null) ret = m_Callback(GetType(), table) && ret;
            return ret;
        }
    }
}
