using System;
using System.IO;
using System.Text;
using Xunit;

namespace ZenreVex.Tests.Start
{
	/// <summary>The serial key the registration dialog sets is kept encrypted in its options file and read back on the
	/// next start.</summary>
	public class SerialKeyProviderTests : IDisposable
	{
		private readonly string _folder = Directory.CreateTempSubdirectory("serial").FullName;

		public void Dispose()
		{
			SerialKeyProvider.SerialKey = null;
			Directory.Delete(_folder, true);
		}

		[Fact]
		public void ASerialKeySetIsReadBackFromItsEncryptedFile()
		{
			string file = Path.Combine(_folder, "appoptions");
			Guid key = Guid.NewGuid();

			Assert.Null(SerialKeyProvider.ReadKey(file));
			SerialKeyProvider.SetSerialKey(key, file);

			Assert.Equal(key, SerialKeyProvider.ReadKey(file));
			Assert.DoesNotContain(key.ToString(), Encoding.Unicode.GetString(File.ReadAllBytes(file)));
		}
	}
}
