/*
 * Collects descriptors in the order they are pushed and finds one by its tag. push appends, and
 * get scans the whole list for a match.
 */
using System.Collections;

namespace tsfile2u
{
    class DescriptorGroup
    {
        #region privateメンバ
        private ArrayList aryDescriptor = new ArrayList();
        #endregion
        #region エントリを取得
        internal void push(Descriptor descriptor)
        {
            aryDescriptor.Add(descriptor);
        }
        /// <summary>
        /// Returns the first pushed descriptor whose tag matches, so later duplicates are never
        /// returned; null when nothing matches.
        /// </summary>
        internal Descriptor get(byte descriptor_tag)
        {
            foreach (Descriptor work in (Descriptor[])aryDescriptor.ToArray(typeof(Descriptor)))
            {
                if (work.descriptor_tag == descriptor_tag)
                {
                    return work;
                }
            }
            return null;
        }
        #endregion
    }
}
