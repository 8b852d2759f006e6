/*
 * Writes one binary table file by calling each public BinWriter method whose name starts with
 * "WriteFile_", then the optional callback, all on one open BinTable; true only if every one
 * succeeds.
 */
using System;

namespace Raldevex
{
    public class BinWriter : IDisposable
    {
        public void Dispose() {}
        CallbackBinWriter m_Callback = null;
        public void SetCallback(CallbackBinWriter func)
        {
            m_Callback = func;
        }
        
        public bool WriteFile(string file_path)
        {
            using (var table = BinTable.Create(file_path, BinTable.MODE.WRITE))
            {
                if (table == null)
                    return false;
                
                bool ret = true;
                foreach(var method in typeof(BinWriter).GetMethods())
                {
                    if (method.Name.StartsWith("WriteFile_"))
                        ret = (bool)method.Invoke(this, new object[]{ table }) && ret;
                }
                if (m_Callback != null) ret = m_Callback(GetType(), table) && ret;
                return ret;
            }
        }
    }
}
