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
                    // The && short-circuits: once one reader returns false, the later ReadFile_
                    // methods are not invoked at all. GetMethods gives no guaranteed order, so
                    // which readers get skipped can vary.
                    ret = ret && (bool)method.Invoke(this, new object[] { table });
                }
            }
            if (m_Callback != null) ret = ret && m_Callback(GetType(), table);
            return ret;
        }
    }
}
