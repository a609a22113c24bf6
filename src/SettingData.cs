/*
 * Holds one recorder's settings as public fields for XmlSerializer; Uri and Password are
 * XmlIgnore, so only Address and the Base64 CryptoPassword are stored. The password is encrypted
 * with AES using a key and IV derived from fixed inputs, so any instance on any run can decrypt
 * what another encrypted.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

using Channel = DIGA録画予約アプリ.DigaClass.Channel;

namespace DIGA録画予約アプリ {
	/// <summary>DIGA（録画機器）の設定</summary>
	public class SettingData : IComparable {
		/// <summary>機器の名称</summary>
		public string Name = StatusData.Empty;

		/// <summary>機器のアドレス（例: http://192.168.0.10/）</summary>
		public string Address = string.Empty;

		/// <summary>機器のアドレス（URI）</summary>
		[XmlIgnore]
		public Uri Uri { get { return string.IsNullOrEmpty( Address ) ? null : new Uri( Address ); } }

		/// <summary>暗号化したパスワード（Base64）</summary>
		public string CryptoPassword = string.Empty;

		/// <summary>パスワード（取得で復号、設定で暗号化）</summary>
		[XmlIgnore]
		public string Password {
			// Decrypts on every read, so a corrupt stored value throws here rather than when the
			// settings load; an empty CryptoPassword gives an empty string.
			get { return Decrypt( CryptoPassword ); }
			set { CryptoPassword = Encrypt( value ); }
		}

		/// <summary>機器状態取得の試行回数</summary>
		public int Trial = 3;
		/// <summary>機器状態取得の待ち時間（ms）</summary>
		public int First = 1000;
		/// <summary>機器がビジーの時の待ち時間（ms）</summary>
		public int Second = 3000;
		/// <summary>タイマーの間隔（ms）</summary>
		public int Interval = 60000;
		/// <summary>タイマーで機器状態を取得するか</summary>
		public bool Timer;
		/// <summary>機器選択時に機器状態を取得するか</summary>
		public bool Status = true;

		/// <summary>番組表のURL</summary>
		public string EpgUri = string.Empty;
		/// <summary>番組表のエリア番号</summary>
		public int RegionCode = -1;
		/// <summary>受信できるチャンネル（放送波と放送局）</summary>
		public List<Channel> ChannelList = new List<Channel>();

		/// <summary>放送局にチャンネルの参照をセットする</summary>
		public void SetChannel() { foreach( var c in ChannelList ) c.SetChannel(); }

		/// <summary>名前で並べる</summary>
		public int CompareTo( object obj ) {
			var data = obj as SettingData;
			// Anything that is not a SettingData, null included, sorts before this one.
			if( data == null ) return -1;
			// Ordinal comparison uses char codes, so "B" sorts before "a" (0x42 < 0x61).
			return string.Compare( Name, data.Name, StringComparison.Ordinal );
		}

		public override string ToString() { return Name; }

		#region パスワードの暗号化
		private static readonly byte[] salt = Encoding.UTF8.GetBytes( "DIGA録画予約アプリ" );

		/// <summary>暗号化に使う AES を作成する</summary>
		private static Aes CreateAes() {
			var aes = Aes.Create();
			using( var key = new Rfc2898DeriveBytes( "Panasonic DIGA", salt, 1000 ) ) {
				// GetBytes continues one derived stream: the first 32 bytes make the 256-bit key
				// and the next 16 the IV, so swapping these calls would change both and leave
				// saved passwords undecryptable.
				aes.Key = key.GetBytes( 32 );
				aes.IV = key.GetBytes( 16 );
			}
			return aes;
		}

		/// <summary>パスワードを暗号化する</summary>
		public static string Encrypt( string text ) {
			// Null or empty input is stored as an empty string, which Decrypt turns back into an
			// empty password.
			if( string.IsNullOrEmpty( text ) ) return string.Empty;
			using( var aes = CreateAes() )
			using( var encryptor = aes.CreateEncryptor() ) {
				byte[] bytes = Encoding.UTF8.GetBytes( text );
				// With the default CBC mode and PKCS7 padding, a 5-byte password becomes one
				// 16-byte block, which is 24 Base64 characters.
				return Convert.ToBase64String( encryptor.TransformFinalBlock( bytes, 0, bytes.Length ) );
			}
		}

		/// <summary>パスワードを復号する</summary>
		public static string Decrypt( string crypto ) {
			if( string.IsNullOrEmpty( crypto ) ) return string.Empty;
			using( var aes = CreateAes() )
			using( var decryptor = aes.CreateDecryptor() ) {
				byte[] bytes = Convert.FromBase64String( crypto );
				return Encoding.UTF8.GetString( decryptor.TransformFinalBlock( bytes, 0, bytes.Length ) );
			}
		}
		#endregion
	}
}
