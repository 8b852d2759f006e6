/*
 * Gives the partial TableData class a parameterless constructor and a static constructor, both
 * empty.
 */
namespace Raldevex
{
	public partial class TableData
	{
        public TableData()
        {

        }
        /// <summary>
        /// The runtime calls this once, before the type is first used.
        /// </summary>
        static TableData()
        {

        }
	}
}
