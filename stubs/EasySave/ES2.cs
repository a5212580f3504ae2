// Replacement for the Easy Save 2 plug-in: ES2 keeps one value per key in a file under Application.persistentDataPath, AES-encrypted when the settings ask.
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ES2
{
	private const int SaltSize = 16, NonceSize = 12, TagSize = 16;

	public static bool Exists(string identifier, ES2Settings settings)
	{
		// The settings are ignored here, unlike Easy Save 2, which looks wherever their save
		// location points.
		return File.Exists(PathOf(identifier));
	}

	public static void Save<T>(T data, string identifier, ES2Settings settings)
	{
		// The value is kept as invariant-culture text, so Load reads back only types
		// Convert.ChangeType can parse; Easy Save 2 writes its own binary format instead.
		byte[] bytes = Encoding.UTF8.GetBytes(Convert.ToString(data, CultureInfo.InvariantCulture));
		if (settings.encrypt)
			bytes = Encrypt(bytes, settings.encryptionPassword);
		string path = PathOf(identifier);
		string folder = Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(folder))
			Directory.CreateDirectory(folder);
		File.WriteAllBytes(path, bytes);
	}

	/// <summary>Throws when the file is missing, altered, or encrypted with another password.</summary>
	public static T Load<T>(string identifier, ES2Settings settings)
	{
		byte[] bytes = File.ReadAllBytes(PathOf(identifier));
		if (settings.encrypt)
			bytes = Decrypt(bytes, settings.encryptionPassword);
		return (T)Convert.ChangeType(Encoding.UTF8.GetString(bytes), typeof(T), CultureInfo.InvariantCulture);
	}

	private static string PathOf(string identifier)
	{
		return Path.Combine(Application.persistentDataPath ?? "", identifier);
	}

	private static byte[] Key(string password, byte[] salt)
	{
		return Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password ?? ""), salt, 10000, HashAlgorithmName.SHA256, 32);
	}

	// Layout: salt | nonce | tag | cipher text (AES-GCM, so a wrong password fails the tag check).
	private static byte[] Encrypt(byte[] plain, string password)
	{
		byte[] result = new byte[SaltSize + NonceSize + TagSize + plain.Length];
		Span<byte> salt = result.AsSpan(0, SaltSize), nonce = result.AsSpan(SaltSize, NonceSize);
		RandomNumberGenerator.Fill(salt);
		RandomNumberGenerator.Fill(nonce);
		using (AesGcm aes = new AesGcm(Key(password, salt.ToArray()), TagSize))
			aes.Encrypt(nonce, plain, result.AsSpan(SaltSize + NonceSize + TagSize), result.AsSpan(SaltSize + NonceSize, TagSize));
		return result;
	}

	private static byte[] Decrypt(byte[] data, string password)
	{
		if (data.Length < SaltSize + NonceSize + TagSize)
			throw new CryptographicException("ES2: the data is not encrypted data");
		byte[] plain = new byte[data.Length - SaltSize - NonceSize - TagSize];
		using (AesGcm aes = new AesGcm(Key(password, data.AsSpan(0, SaltSize).ToArray()), TagSize))
			aes.Decrypt(data.AsSpan(SaltSize, NonceSize), data.AsSpan(SaltSize + NonceSize + TagSize), data.AsSpan(SaltSize + NonceSize, TagSize), plain);
		return plain;
	}
}
