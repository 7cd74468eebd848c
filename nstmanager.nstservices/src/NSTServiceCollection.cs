using System;
using System.Collections;

namespace nstmanager.nstservices
{
    /// <summary>
    /// Typed list of tiers; equality is by reference, so Contains and Remove need the same
    /// instance.
    /// </summary>
    public class NSTServiceCollection : CollectionBase
    {
        /// <summary>
        /// PUBLIC properties index[int index] - Indexer for NSTServiceCollection class
        /// </summary>
        public NSTService this[int index]
        {
            get { return (NSTService)(List[index]); }
            set { List[index] = value; }
        } // indexer

        /*
         * METHODS
         * */

        public int IndexOf(NSTService nstService)
        {
            return List.IndexOf(nstService);
        }

        /// <summary>
        /// Inserts a NSTService to this collection
        /// </summary>
        /// <param name="nstService">NSTService to be inserted</param>
        /// <returns>Index of newly inserted NSTService or -1</returns>
        public int Add(NSTService nstService)
        {
            return List.Add(nstService);
        }

        /// <summary>
        /// Removes the specified NSTService from the collection
        /// </summary>
        /// <param name="nstService">NSTService to remove</param>
        public void Remove(NSTService nstService)
        {
            // InnerList skips the CollectionBase OnRemove hooks, and removing an item not in the
            // list does nothing.
            InnerList.Remove(nstService);
        }

        /// <summary>
        /// Copys the collection to a specified array
        /// </summary>
        /// <param name="array"></param>
        /// <param name="index"></param>
        public void CopyTo(Array array, Int32 index)
        {
            List.CopyTo(array, index);
        } // CopyTo()

        /// <summary>
        /// Used to determine if a collection already contains a specified NSTService
        /// </summary>
        /// <param name="nstService">NSTService to test if is in the collection</param>
        /// <returns>True is the NSTService exists in the collection, otherwise false</returns>
        public bool Contains(NSTService nstService)
        {
            return List.Contains(nstService);
        }

        /// <summary>
        /// Inserts the specified NSTService at the specified index
        /// </summary>
        /// <param name="index">Index to insert at</param>
        /// <param name="nstService">The NSTService to insert</param>
        public void Insert(int index, NSTService nstService)
        {
            List.Insert(index, nstService);
        }

        public NSTService FindByDisplayName(String DisplayName)
        {
            foreach (NSTService nst in this)
            {
                // Returns the first match only; display names are not checked for uniqueness.
                if (nst.DisplayName == DisplayName)
                {
                    return nst;
                }
            }

            return null;
        } // FindByDisplayName
    } // CLASS NSTServiceCollection
} // namespace nstmanager.nstservices
