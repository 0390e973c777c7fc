/*
 * Keeps descriptors in the order they are pushed and finds one by tag with a linear scan.
 */
using System.Collections;

namespace tsfile2u
{
	/// <summary>
	/// Ts用記述子グループ
	/// </summary>
	internal class DescriptorGroup
	{
		private ArrayList	aryDescriptor = new ArrayList();
		
		internal DescriptorGroup()
		{}

		/// <summary>
		/// 記述子をGroupに追加する
		/// </summary>
		internal void push(Descriptor descriptor)
		{
			aryDescriptor.Add(descriptor);
		}

		/// <summary>
		/// 記述子が既にGroup内にあるか調べて
		/// あったらその記述子を返し
		/// なかったらnullを変えす
		/// </summary>
		internal Descriptor get(byte descriptor_tag)
		{
			// When a tag occurs more than once, the first one pushed is returned.
			foreach(Descriptor d in aryDescriptor.ToArray(typeof(Descriptor))){
				if(d.descriptor_tag == descriptor_tag){
					return d;
				}
			}
			return null;
		}
	}
}
