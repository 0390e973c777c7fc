/*
 * Holds one descriptor, read as a tag byte, a length byte and that many data bytes, and formats it
 * as indented text. Subclasses supply the type name and a decoded string through the two virtual
 * properties.
 */
using System;

namespace tsfile2u
{
	/// <summary>
	/// Ts用記述子
	/// </summary>
	internal class Descriptor
	{
		/// <summary>
		/// 記述子タグ
		/// </summary>
		internal static class DescriptorType
		{
			internal const byte stream_identification_descriptor = 0x52;
		}

		internal byte	descriptor_tag;
		internal byte	descriptor_length;
		internal byte[]	descriptor_data;
		
		internal Descriptor(byte[] buff, int start)
		{
			// At least three bytes must remain from start, or an empty descriptor with tag 0 is
			// built. If the length runs past the buffer end, the copy fails and the data stays
			// zero-filled.
			if( buff.Length > start + 2 ){
				this.descriptor_tag		= buff[start+0];
				this.descriptor_length	= buff[start+1];
				this.descriptor_data = new byte[this.descriptor_length];
				if( this.descriptor_length > 0 ){
					try{
						Array.Copy(buff, start + 2, this.descriptor_data, 0, this.descriptor_length);
					}catch{}
				}
			}else{
				this.descriptor_tag		= 0;
				this.descriptor_length	= 0;
				this.descriptor_data = new byte[0];
			}
		}

		internal Descriptor()
		{
			this.descriptor_tag		= 0;
			this.descriptor_length	= 0;
			this.descriptor_data = new byte[0];
		}

		/// <summary>
		/// Counts the tag and length bytes too, so a length of 5 steps 7 bytes to the next
		/// descriptor.
		/// </summary>
		internal int Length{
			get{
				return descriptor_length + 2;
			}
		}
		
		internal virtual string DescriptorTypeName{
			get{
				return "";
			}
		}

		internal virtual string DescriptorString{
			get{
				return "";
			}
		}
		
		internal string ToString(string indent)
		{
			string retSt = "";
			retSt += indent + "DescriptorTag="		+ this.DescriptorTypeName	+ String.Format("(0x{0:X2})", this.descriptor_tag) + "\r\n";
			retSt += indent + "DescriptorLength=" + this.descriptor_length		+ "\r\n";
			retSt += indent + "(original_data)=";
			foreach(byte b in this.descriptor_data){
				retSt	+= String.Format(" {0:X2}", b);
			}
			retSt	+= "\r\n";
			if((this.DescriptorString ?? "") != ""){
				retSt	+= indent + "\t" + this.DescriptorString + "\r\n";
			}
			return retSt;
		}
	}
}
