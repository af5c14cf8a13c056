/*
 * Creates, reads and checks licence files that are stored as XML, scrambled with a repeating
 * character XOR and wrapped in UTF-8 Base64. GenerateRegistrationFile fills an XML template from
 * RegistrationDetails, scrambles it and encodes it. MakeRegDetailsFromFile and Validate undo those
 * steps in reverse order and read values back with XPath. Validate then needs the two files'
 * Hostname values to match each other and the C: volume serial number, and each embedded key to
 * pass keyOK. keyOK checks the key's prefix, its digits, its four-digit groups and a weighted
 * checksum.
 */
namespace GalveZa.Application.Utils
{
	using System;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.IO;
	using System.Text.RegularExpressions;
	using System.Xml;

	public static class RegistrationUtils
	{
		#region Registration/Activation Code
		/// <summary>
		/// Chooses which key prefix keyOK expects and which XOR key xorEncryptDecrypt uses.
		/// </summary>
		public enum FileType
		{
			Registration,
			Activation
		};

		public const string ActivationFilename = "PBL_Interactive.activation";
		public const string RegistrationFilename = "PBL_Interactive.registration";

		public const string SYLETOProductTechName = "PBL_Interactive";

		private const string ActivationKeyPart1 = "61894";
		private const string RegistrationKeyPart1 = "55501";

		private const int PartLength = 4;
		/// <summary>
		/// Key layout: a 5-digit prefix at offset 0, then three 4-digit parts at offsets 5, 9 and
		/// 13, which gives 5 + 4 + 4 + 4 = KeyLength.
		/// </summary>
		private const int Part1Length = 5;
		private const int KeyLength = 17;

		// multipliers
		private const int Pos01Multiplier = 19;
		/// <summary>
		/// Weight for each key position, so a digit's effect on the checksum depends on where it
		/// sits; Pos01 weights the first character.
		/// </summary>
		private const int Pos02Multiplier = 09;
		private const int Pos03Multiplier = 12;
		private const int Pos04Multiplier = 04;
		private const int Pos05Multiplier = 08;
		private const int Pos06Multiplier = 07;
		private const int Pos07Multiplier = 15;
		private const int Pos08Multiplier = 05;
		private const int Pos09Multiplier = 03;
		private const int Pos10Multiplier = 11;
		private const int Pos11Multiplier = 13;
		private const int Pos12Multiplier = 06;
		private const int Pos13Multiplier = 02;
		private const int Pos14Multiplier = 16;
		private const int Pos15Multiplier = 11;
		private const int Pos16Multiplier = 06;
		private const int Pos17Multiplier = 01;

		/// <summary>
		/// A key passes only when its weighted digit sum is an exact multiple of this value.
		/// </summary>
		private const int ModNumber = 197;

		/// <summary>
		/// Placeholders do not follow element order: {0} is the serial and {9} the major version,
		/// so the GenerateRegistrationFile argument list must keep this index order.
		/// </summary>
		private const string regFileTemplate = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><App_Reg_Details><Product_Serial_no value=\"{0}\"/><Username value=\"{1}\"/><AppName value=\"{2}\"/><AppPatchVersionNum value=\"{3}\"/><AppMinorVersionNum value=\"{4}\"/><Email value=\"{5}\"/><Hostname value=\"{6}\"/><Organisation value=\"{7}\"/><AppBuildDate value=\"{8}\"/><AppMajorVersionNum value=\"{9}\"/><AppInstallDir value=\"{10}\"/></App_Reg_Details>";
		
		[DllImport("kernel32.dll")]
		private static extern long GetVolumeInformation(string PathName, StringBuilder VolumeNameBuffer, uint VolumeNameSize,
				ref uint VolumeSerialNumber, ref uint MaximumComponentLength, ref uint FileSystemFlags, StringBuilder FileSystemNameBuffer, uint FileSystemNameSize);

		public static bool CheckSerialNumber(string serial)
		{
			// Only the key rules apply here (prefix, digits, parts, checksum); no file or machine
			// value is involved.
			return keyOK(serial, FileType.Registration);
		}

		public static bool Validate(string registrationCode, string activationCode)
		{
			// Any failure, such as bad Base64, malformed XML or a missing node whose Value throws,
			// ends in the catch and gives false.
			try
			{
				// Unscramble the Activation and Registration code (stored as string in base64)
				registrationCode = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(registrationCode));
				// XOR is its own inverse, so the same FileType key that scrambled the text
				// restores the XML.
				registrationCode = xorEncryptDecrypt(registrationCode, FileType.Registration);
				activationCode = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(activationCode));
				activationCode = xorEncryptDecrypt(activationCode, FileType.Activation);

				// Now turn those codes into two XML Documents
				XmlDocument registrationXml = new XmlDocument();
				registrationXml.LoadXml(registrationCode);
				XmlDocument activationXml = new XmlDocument();
				activationXml.LoadXml(activationCode);

				// ...which contain the information we need to check
				string registryHostname = registrationXml.SelectSingleNode("App_Reg_Details/Hostname/@value").Value;
				string activationHostname = activationXml.SelectSingleNode("App_Reg_Details/Hostname/@value").Value;
				string registrationSerialNumber = registrationXml.SelectSingleNode("App_Reg_Details/Product_Serial_no/@value").Value;
				// The activation file is read under the same App_Reg_Details root but must also
				// carry an ActivationCode element.
				string dummy = activationXml.SelectSingleNode("App_Reg_Details/ActivationCode/@value").Value;

				// And then perform the checks
				return registryHostname == activationHostname && activationHostname == GetHDSerialNo("c")
					&& keyOK(registrationSerialNumber, FileType.Registration)
					&& keyOK(dummy, FileType.Activation);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Reads the registration text from disk, then defers to Validate(string, string); a
		/// failure to open or read the file also gives false.
		/// </summary>
		public static bool ValidateActivationCode(FileInfo registrationFile, string activationCode)
		{
			try
			{
				string registrationCode;
				using (StreamReader reader = registrationFile.OpenText())
				{
					registrationCode = reader.ReadToEnd();
				}
				return Validate(registrationCode, activationCode);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Both files are read in full before anything is checked, so an I/O error on either one
		/// gives false.
		/// </summary>
		public static bool Validate(FileInfo registrationFile, FileInfo activationFile)
		{
			try
			{
				string registrationCode;
				string activationCode;
				using (StreamReader reader = registrationFile.OpenText())
				{
					registrationCode = reader.ReadToEnd();
				}
				using (StreamReader reader = activationFile.OpenText())
				{
					activationCode = reader.ReadToEnd();
				}
				return Validate(registrationCode, activationCode);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Carries the fields written to and read from the registration XML; DateOfRequest and
		/// ActivationCode are not in the template and are never filled by MakeRegDetailsFromFile.
		/// </summary>
		public struct RegistrationDetails
		{
			public string Name;
			public string Email;
			public string Organisation;
			public string Hostname;
			public string SerialNumber;
			public string Product_Name;
			public string Version_Major;
			public string Version_Minor;
			public string Version_Patch;
			public string App_Build_Date;
			public string DateOfRequest;
			public string ActivationCode;
			public string App_Folder;
		}

		public static string GenerateRegistrationFile(RegistrationDetails regDetails)
		{
			StringBuilder regBuilder = new StringBuilder();
			// Field values go into the attributes as they are, without XML escaping.
			regBuilder.AppendFormat(regFileTemplate,
				regDetails.SerialNumber,
				regDetails.Name,
				regDetails.Product_Name,
				regDetails.Version_Patch,
				regDetails.Version_Minor,
				regDetails.Email,
				regDetails.Hostname,
				regDetails.Organisation,
				regDetails.App_Build_Date,
				regDetails.Version_Major,
				regDetails.App_Folder);

			string fileContents = regBuilder.ToString();
			// Scrambling comes before Base64, the reverse of the decode order in Validate and
			// MakeRegDetailsFromFile.
			fileContents = xorEncryptDecrypt(fileContents, RegistrationUtils.FileType.Registration);
			fileContents = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(fileContents));
			return fileContents;
		}

		/// <summary>
		/// Create a new struct containing the Registration details from
		/// an encoded Registration file.
		/// </summary>
		public static RegistrationDetails MakeRegDetailsFromFile(string regFile)
		{
			// Throws on bad Base64, malformed XML or a missing element, because there is no catch
			// here.
			string scrambledRegFile = System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(regFile));
			scrambledRegFile = xorEncryptDecrypt(scrambledRegFile, RegistrationUtils.FileType.Registration);

			XmlDocument registrationXml = new XmlDocument();
			registrationXml.LoadXml(scrambledRegFile);

			RegistrationDetails regDetails = new RegistrationDetails()
			{
				Hostname = registrationXml.SelectSingleNode("App_Reg_Details/Hostname/@value").Value,
				Email = registrationXml.SelectSingleNode("App_Reg_Details/Email/@value").Value,
				Product_Name = registrationXml.SelectSingleNode("App_Reg_Details/AppName/@value").Value,
				Name = registrationXml.SelectSingleNode("App_Reg_Details/Username/@value").Value,
				Organisation = registrationXml.SelectSingleNode("App_Reg_Details/Organisation/@value").Value,
				SerialNumber = registrationXml.SelectSingleNode("App_Reg_Details/Product_Serial_no/@value").Value,
				Version_Major = registrationXml.SelectSingleNode("App_Reg_Details/AppMajorVersionNum/@value").Value,
				Version_Minor = registrationXml.SelectSingleNode("App_Reg_Details/AppMinorVersionNum/@value").Value,
				Version_Patch = registrationXml.SelectSingleNode("App_Reg_Details/AppPatchVersionNum/@value").Value,
				App_Build_Date = registrationXml.SelectSingleNode("App_Reg_Details/AppBuildDate/@value").Value,
				App_Folder = registrationXml.SelectSingleNode("App_Reg_Details/AppInstallDir/@value").Value
			};

			return regDetails;
		}
		#endregion

		#region Helpers
		private static bool isNumeric(string subject)
		{
			Regex regex = new Regex("^[-0-9]*.[.0-9].[0-9]*$");
			return (regex.IsMatch(subject));
		}

		/// <summary>
		/// Each part must be four characters and must not be four identical digits (such as
		/// "7777"), "1234" or "4321".
		/// </summary>
		private static bool partOK(string sPart)
		{
			return (sPart.Length == PartLength) && isNumeric(sPart)
				&& (!Regex.IsMatch(sPart, @"(\d)\1\1\1"))
				&& ("1234" != sPart) && ("4321" != sPart);
		}

		private static bool keyOK(string sKey, FileType keyType)
		{
			// Trimming means surrounding whitespace does not count towards the length.
			sKey = sKey.Trim();
			if (sKey.Length < KeyLength)
			{
				return false;
			}
            // Substring is safe here because the length is already at least 17.
            string sKeyPart1 = sKey.Substring(0, Part1Length);
            string sKeyPart2 = sKey.Substring(Part1Length, PartLength);
            string sKeyPart3 = sKey.Substring(Part1Length + PartLength, PartLength);
            string sKeyPart4 = sKey.Substring(Part1Length + PartLength + PartLength, PartLength);

            switch (keyType)
            {
                case RegistrationUtils.FileType.Activation:
                    if (ActivationKeyPart1 != sKeyPart1) return false;
                    break;
                case RegistrationUtils.FileType.Registration:
                    if (RegistrationKeyPart1 != sKeyPart1) return false;
                    break;
                default:
                    return false;
            }

			// Keys longer than 17 are rejected only after the prefix check, so a longer key with a
			// wrong prefix fails earlier.
			if (KeyLength != sKey.Length)
			{
				return false;
			}

			// Non-digit characters in any position fail, so getCheckSum's Int64.Parse calls later
			// get only digits.
			foreach (char ch in sKey.ToCharArray())
			{
				if (!Char.IsDigit(ch))
				{
					return false;
				}
			}

			if (!(partOK(sKeyPart4) && partOK(sKeyPart3)
				&& partOK(sKeyPart2)))
			{
				return false;
			}

			// For example, if the weighted sum is 394 the key passes, since 394 = 2 × 197; a sum
			// of 395 leaves 1 and fails.
			long lCheckSum = getCheckSum(sKey);
			return (0 == (lCheckSum % ModNumber));
		}

		/// <summary>
		/// Multiplies each single digit by its position weight and adds the results, so the maximum
		/// is 9 × the sum of the weights.
		/// </summary>
		private static long getCheckSum(string sKey)
		{
			long lCheckSum = 0;

			lCheckSum += Pos01Multiplier * Int64.Parse(sKey.Substring(0, 1));
			lCheckSum += Pos02Multiplier * Int64.Parse(sKey.Substring(1, 1));
            lCheckSum += Pos03Multiplier * Int64.Parse(sKey.Substring(2, 1));
            lCheckSum += Pos04Multiplier * Int64.Parse(sKey.Substring(3, 1));
            lCheckSum += Pos05Multiplier * Int64.Parse(sKey.Substring(4, 1));
            lCheckSum += Pos06Multiplier * Int64.Parse(sKey.Substring(5, 1));
            lCheckSum += Pos07Multiplier * Int64.Parse(sKey.Substring(6, 1));
            lCheckSum += Pos08Multiplier * Int64.Parse(sKey.Substring(7, 1));
            lCheckSum += Pos09Multiplier * Int64.Parse(sKey.Substring(8, 1));
            lCheckSum += Pos10Multiplier * Int64.Parse(sKey.Substring(9, 1));
            lCheckSum += Pos11Multiplier * Int64.Parse(sKey.Substring(10, 1));
            lCheckSum += Pos12Multiplier * Int64.Parse(sKey.Substring(11, 1));
            lCheckSum += Pos13Multiplier * Int64.Parse(sKey.Substring(12, 1));
            lCheckSum += Pos14Multiplier * Int64.Parse(sKey.Substring(13, 1));

			// keyOK has already required exactly 17 characters by this point, so positions 15 to
			// 17 are always added when called from there.
			if (KeyLength == sKey.Length)
            {
                lCheckSum += Pos15Multiplier * Int64.Parse(sKey.Substring(14, 1));
                lCheckSum += Pos16Multiplier * Int64.Parse(sKey.Substring(15, 1));
                lCheckSum += Pos17Multiplier * Int64.Parse(sKey.Substring(16, 1));
			}

			return lCheckSum;
		}

		/// <summary>
		/// Builds a root path such as "c:\" from the letter and returns the volume serial as an
		/// unsigned decimal string; serNum starts at 0 and the return code in Ret is not checked.
		/// </summary>
		public static string GetHDSerialNo(string strDriveLetter)
		{
			UInt32 serNum = 0;
			UInt32 maxCompLen = 0;
			StringBuilder VolLabel = new StringBuilder(256);
			UInt32 VolFlags = 0;
			StringBuilder FSName = new StringBuilder(256);
			strDriveLetter += @":\";
			long Ret = GetVolumeInformation(strDriveLetter, VolLabel, (UInt32)VolLabel.Capacity, ref serNum, ref maxCompLen, ref VolFlags, FSName, (UInt32)FSName.Capacity);
			return Convert.ToString(serNum);
		}

		/// <summary>
		/// Each character is XORed with the key character at the same index modulo the key length,
		/// so a second pass with the same key restores the input.
		/// </summary>
		private static string xorEncryptDecrypt(string data, FileType fileType)
		{
			string xorKey = "";
			switch (fileType)
			{
				case FileType.Registration:
					xorKey = "N1c37?*[d";
					break;
				case FileType.Activation:
					xorKey = "m8p&;x3Ta";
					break;
			}
			char[] oofData;
			char[] key;
			try
			{
				oofData = data.ToCharArray();
				key = xorKey.ToCharArray();
				int keyIndex = 0;
				for (int index = 0; index < oofData.Length; index++)
				{
					oofData[index] = (char)(oofData[index] ^ (char)key[keyIndex]);
					// The key index wraps, so a 9-character key repeats every 9 characters of
					// data.
					keyIndex = (keyIndex + 1) % key.Length;
				}
				return new string(oofData);
			}
			finally
			{
				oofData = null;
				key = null;
			}
		}
		#endregion
	}
}
