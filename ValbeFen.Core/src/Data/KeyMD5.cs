/*
 * Turns a dash-separated encoded key into plain ASCII text. FiltraPKWorkStation first drops a
 * three-character prefix from strings that start with "wk". DecryptPK then uses the first
 * dash-separated token as a code into a static table of twenty key records, rebuilds a Base64
 * string from the remaining tokens read as decimal character codes, and decrypts it with TripleDES
 * in ECB mode under the MD5 hash of that record's key text. The table is filled on the first
 * DecryptPK call, and any failure returns null.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;

namespace ValbeFen.Data
{
	/// <summary>
	/// Descrizione di riepilogo per KeyMD5.
	/// </summary>
	public class KeyMD5
	{
		#region VARIABILI

		private string _Key;
		private string _Cod;

		#endregion



		#region COSTRUTTORI

		private KeyMD5(string Key, string Cod)
		{
			_Key = Key;
			_Cod = Cod;
		}

		#endregion


	
		#region PROPRIETA

		private string Key
		{
			set{_Key = value;}
			get{return _Key;}
		}

		private string Cod
		{
			set{_Cod = value;}
			get{return _Cod;}
		}

		#endregion



		#region METODI PUBBLICI + PROPRIETA STATICHE

		/// <summary>
		/// Inputs shorter than three characters come back unchanged. The "wk" test ignores case,
		/// and the third character is dropped along with it, so "WK-A01-65" becomes "A01-65". A
		/// null input throws.
		/// </summary>
		public static string FiltraPKWorkStation(string PK)
		{
			if (PK.Length < 3)
				return PK;

			if ((PK[0].ToString() + PK[1].ToString()).ToLower() == "wk")
			{
				int lunghezzaAttuale = PK.Length - 3;
				PK = PK.Substring(3, lunghezzaAttuale);
			}

			return PK;
		}

		public static string DecryptPK(string encoded)
		{
			try
			{
				encoded = KeyMD5.FiltraPKWorkStation(encoded);

				// Filled once, while still empty, from the static records; a code not found here
				// makes the lookup below throw.
				if (dic.Count == 0)
				{
					dic.Add("A01", key1);
					dic.Add("A02", key2);
					dic.Add("A03", key3);
					dic.Add("A04", key4);
					dic.Add("A05", key5);

					dic.Add("B01", key6);
					dic.Add("B02", key7);
					dic.Add("B03", key8);
					dic.Add("B04", key9);
					dic.Add("B05", key10);
						
					dic.Add("C01", key11);
					dic.Add("C02", key12);
					dic.Add("C03", key13);
					dic.Add("C04", key14);
					dic.Add("C05", key15);
					
					dic.Add("D01", key16);
					dic.Add("D02", key17);
					dic.Add("D03", key18);
					dic.Add("D04", key19);
					dic.Add("D05", key20);
				}

				string[] lista = encoded.Split(new char[]{'-'});
				string keyString = dic[lista[0]].Key;

				// ricostruzione
				string appoggio = "";
				// Each token after the code is a decimal character code, so tokens "65" and "66"
				// give "AB"; a non-numeric token throws.
				for (int i=1;i<lista.Length;i++)
					appoggio += Convert.ToChar( Convert.ToInt32(lista[i]) ).ToString();

				encoded = appoggio;
				byte[] toDecodeByte = Convert.FromBase64String(encoded);

				TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
				MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();

				// MD5 yields 16 bytes, a valid two-key TripleDES length; ECB uses no IV, so only
				// the key text has to match the one used to encrypt.
				tdes.Key = hashmd5.ComputeHash(Encoding.ASCII.GetBytes(keyString));
				tdes.Mode = CipherMode.ECB;
				ICryptoTransform cTransform = tdes.CreateDecryptor();

				byte[] resultArray = cTransform.TransformFinalBlock(toDecodeByte, 0, toDecodeByte.Length);

				return System.Text.Encoding.ASCII.GetString(resultArray);
			}
			catch (Exception)
			{
				// An unknown code, bad token, invalid Base64 or padding mismatch all end here, so
				// callers must treat null as failure.
				return null;
			}
		}

		#endregion



		#region VARIABILI STATICHE

		static Dictionary<string, KeyMD5> dic = new Dictionary<string, KeyMD5>();

		static KeyMD5 key1 = new KeyMD5("<KEY_A01_PLACEHOLDER>", "A01");
		static KeyMD5 key2 = new KeyMD5("<KEY_A02_PLACEHOLDER>", "A02");
		static KeyMD5 key3 = new KeyMD5("<KEY_A03_PLACEHOLDER>", "A03");
		static KeyMD5 key4 = new KeyMD5("<KEY_A04_PLACEHOLDER>", "A04");
		static KeyMD5 key5 = new KeyMD5("<KEY_A05_PLACEHOLDER>", "A05");


		static KeyMD5 key6 = new KeyMD5("<KEY_B01_PLACEHOLDER>", "B01");
		static KeyMD5 key7 = new KeyMD5("<KEY_B02_PLACEHOLDER>", "B02");
		static KeyMD5 key8 = new KeyMD5("<KEY_B03_PLACEHOLDER>", "B03");
		static KeyMD5 key9 = new KeyMD5("<KEY_B04_PLACEHOLDER>", "B04");
		static KeyMD5 key10 = new KeyMD5("<KEY_B05_PLACEHOLDER>", "B05");
	

		static KeyMD5 key11 = new KeyMD5("<KEY_C01_PLACEHOLDER>", "C01");
		static KeyMD5 key12 = new KeyMD5("<KEY_C02_PLACEHOLDER>", "C02");
		static KeyMD5 key13 = new KeyMD5("<KEY_C03_PLACEHOLDER>", "C03");
		static KeyMD5 key14 = new KeyMD5("<KEY_C04_PLACEHOLDER>", "C04");
		static KeyMD5 key15 = new KeyMD5("<KEY_C05_PLACEHOLDER>", "C05");

		static KeyMD5 key16 = new KeyMD5("<KEY_D01_PLACEHOLDER>", "D01");
		static KeyMD5 key17 = new KeyMD5("<KEY_D02_PLACEHOLDER>", "D02");
		static KeyMD5 key18 = new KeyMD5("<KEY_D03_PLACEHOLDER>", "D03");
		static KeyMD5 key19 = new KeyMD5("<KEY_D04_PLACEHOLDER>", "D04");
		static KeyMD5 key20 = new KeyMD5("<KEY_D05_PLACEHOLDER>", "D05");

		#endregion


	}

}
