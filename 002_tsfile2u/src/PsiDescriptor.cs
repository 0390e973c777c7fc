/*
 * Gives descriptor tags Japanese type names and decodes the event name text of tag 0x4D. Every
 * other tag decodes to an empty string, which makes Descriptor.ToString leave out the decoded
 * line.
 */
namespace tsfile2u
{
	/// <summary>
	/// Ts用記述子
	/// </summary>
	internal class PsiDescriptor : Descriptor
	{
		/// <summary>
		/// All parsing is done by the base constructor. This class only adds the names and the
		/// text.
		/// </summary>
		internal PsiDescriptor(byte[] buff, int start)
			: base(buff, start)
		{
		}
		
		/// <summary>
		/// Tags that are not in the switch, such as 0x00 or 0xFF, get an empty name, and ToString
		/// then shows only the hex tag.
		/// </summary>
		internal override string DescriptorTypeName{
			get{
				string dtName = "";
				switch(this.descriptor_tag){
					case 0x09:	dtName = "限定受信方式記述子";	break;
					case 0x0D:	dtName = "著作権記述子";	break;
					case 0x13:	dtName = "カルーセル識別記述子";	break;
					case 0x14:	dtName = "アソシエーションタグ記述子";	break;
					case 0x15:	dtName = "拡張アソシエーションタグ記述子";	break;

					case 0x28:	dtName = "AVCビデオ記述子";	break;
					case 0x2A:	dtName = "AVCタイミングHRD記述子";	break;

					case 0x40:	dtName = "ネットワーク名記述子";	break;
					case 0x41:	dtName = "サービスリスト記述子";	break;
					case 0x42:	dtName = "スタッフ記述子";	break;
					case 0x43:	dtName = "衛星分配システム記述子";	break;
					case 0x44:	dtName = "有線分配システム記述子";	break;
					case 0x47:	dtName = "ブーケ名記述子";	break;
					case 0x48:	dtName = "サービス記述子";	break;
					case 0x49:	dtName = "国別受信可否記述子";	break;
					case 0x4A:	dtName = "リンク記述子";	break;
					case 0x4B:	dtName = "NVOD基準サービス記述子";	break;
					case 0x4C:	dtName = "タイムシフトサービス記述子";	break;
					case 0x4D:	dtName = "短形式イベント記述子";	break;
					case 0x4E:	dtName = "拡張形式イベント記述子";	break;
					case 0x4F:	dtName = "タイムシフトイベント記述子";	break;
					case 0x50:	dtName = "コンポーネント記述子";	break;
					case 0x51:	dtName = "モザイク記述子";	break;
					case Descriptor.DescriptorType.stream_identification_descriptor:	dtName = "ストリーム識別記述子";	break;
					case 0x53:	dtName = "CA識別記述子";	break;
					case 0x54:	dtName = "コンテント記述子";	break;
					case 0x55:	dtName = "バレンタルレート記述子";	break;
					case 0x58:	dtName = "ローカル時間オフセット記述子";	break;
					case 0x63:	dtName = "パーシャルトランスポートストリーム記述子";	break;


					// Every tag from 0x80 to 0xBF shares one range name instead of having a name
					// of its own.
					case 0x80: case 0x81: case 0x82: case 0x83: case 0x84: case 0x85: case 0x86: case 0x87:
					case 0x88: case 0x89: case 0x8A: case 0x8B: case 0x8C: case 0x8D: case 0x8E: case 0x8F:
					case 0x90: case 0x91: case 0x92: case 0x93: case 0x94: case 0x95: case 0x96: case 0x97:
					case 0x98: case 0x99: case 0x9A: case 0x9B: case 0x9C: case 0x9D: case 0x9E: case 0x9F:
					case 0xA0: case 0xA1: case 0xA2: case 0xA3: case 0xA4: case 0xA5: case 0xA6: case 0xA7:
					case 0xA8: case 0xA9: case 0xAA: case 0xAB: case 0xAC: case 0xAD: case 0xAE: case 0xAF:
					case 0xB0: case 0xB1: case 0xB2: case 0xB3: case 0xB4: case 0xB5: case 0xB6: case 0xB7:
					case 0xB8: case 0xB9: case 0xBA: case 0xBB: case 0xBC: case 0xBD: case 0xBE: case 0xBF:
					dtName = "事業者定義の記述子タグ値として選択可能な範囲";			break;
					
					case 0xC0:	dtName = "階層伝送記述子";	break;
					case 0xC1:	dtName = "デジタルコピー制御記述子";	break;
					case 0xC2:	dtName = "ネットワーク識別記述子";	break;
					case 0xC3:	dtName = "パーシャルトランスポートストリームタイム記述子";	break;
					case 0xC4:	dtName = "音声コンポーネント記述子";	break;
					case 0xC5:	dtName = "ハイパーリンク記述子";	break;
					case 0xC6:	dtName = "対象地域記述子";	break;
					case 0xC7:	dtName = "データコンテンツ記述子";	break;
					case 0xC8:	dtName = "ビデオデコードコントロール記述子";	break;
					case 0xC9:	dtName = "ダウンロードコンテンツ記述子";	break;
					case 0xCA:	dtName = "CA_EMM_TS記述子";	break;
					case 0xCB:	dtName = "CA契約情報記述子";	break;
					case 0xCC:	dtName = "CAサービス記述子";	break;
					case 0xCD:	dtName = "TS情報記述子";	break;
					case 0xCE:	dtName = "拡張ブロードキャスタ記述子";	break;
					case 0xCF:	dtName = "ロゴ伝送記述子";	break;
					
					case 0xD0:	dtName = "基本ローカルイベント記述子";	break;
					case 0xD1:	dtName = "リファレンス記述子";	break;
					case 0xD2:	dtName = "ノード関係記述子";	break;
					case 0xD3:	dtName = "短形式ノード情報記述子";	break;
					case 0xD4:	dtName = "STC参照記述子";	break;
					case 0xD5:	dtName = "シリーズ記述子";	break;
					case 0xD6:	dtName = "イベントグループ記述子";	break;
					case 0xD7:	dtName = "SI伝送パラメータ記述子";	break;
					case 0xD8:	dtName = "ブロードキャスタ名記述子";	break;
					case 0xD9:	dtName = "コンポーネントグループ記述子";	break;
					case 0xDA:	dtName = "SIプライムTS記述子";	break;
					case 0xDB:	dtName = "掲示板情報記述子";	break;
					case 0xDC:	dtName = "LDTリンク記述子";	break;

					case 0xDD:	dtName = "連結送信記述子";	break;

					case 0xDE:	dtName = "コンテント利用記述子";	break;
					case 0xDF:	dtName = "タグ値拡張用";	break;

					case 0xE0:	dtName = "サービスグループ記述子";	break;

					// Tags 0xE1 to 0xF6 likewise share one name.
					case 0xE1: case 0xE2: case 0xE3: case 0xE4: case 0xE5: case 0xE6: case 0xE7: case 0xE8:
					case 0xE9: case 0xEA: case 0xEB: case 0xEC: case 0xED: case 0xEE: case 0xEF: case 0xF0:
					case 0xF1: case 0xF2: case 0xF3: case 0xF4: case 0xF5: case 0xF6:
					dtName = "未規定";	break;

					case 0xF7:	dtName = "カルーセル互換複合記述子";	break;
					case 0xF8:	dtName = "限定再生方式記述子";	break;
					case 0xF9:	dtName = "有線TS分割システム記述子";	break;
					case 0xFA:	dtName = "地上分配システム記述子";	break;
					case 0xFB:	dtName = "部分受信記述子";	break;
					case 0xFC:	dtName = "緊急情報記述子";	break;
					case 0xFD:	dtName = "データ符号化方式記述子";	break;
					case 0xFE:	dtName = "システム管理記述子";	break;
				}
				return dtName;
			}
		}

		/// <summary>
		/// Only tag 0x4D is decoded. Tag 0x4E falls through to default along with all other tags
		/// and yields an empty string.
		/// </summary>
		internal override string DescriptorString{
			get{
				string retSt = "";
				switch(this.descriptor_tag){
					case 0x4D:
						// The first three data bytes are read as ASCII, so at least three are
						// needed. That text is then passed to Encoding.GetEncoding as the encoding
						// name for every later string.
						string language_code = System.Text.Encoding.ASCII.GetString(this.descriptor_data, 0, 3);
						int idx = 3;
						string retNL = "";
						
						// The rest is read as length-prefixed strings. Each pass reads a length
						// byte at idx, decodes that many bytes after it and moves idx past them,
						// while at least two declared bytes remain. With a length of 10, a length
						// of 2 at index 3 decodes bytes 4 and 5. A length of 2 at index 6 then
						// decodes bytes 7 and 8, and idx 9 ends the loop because 10 is not below
						// 10.
						while(idx + 1  < this.descriptor_length){
							int event_name_length = this.descriptor_data[idx];
							retSt += retNL + System.Text.Encoding.GetEncoding(language_code).GetString(this.descriptor_data, idx + 1, event_name_length);
							// The separator is empty before the first string, so the strings are
							// joined by CRLF with no leading break.
							retNL = "\r\n";
							idx += 1 + event_name_length;
						}
						return retSt;
					case 0x4E:
					default:
						return "";
				}
			}
		}
		
	}
}
