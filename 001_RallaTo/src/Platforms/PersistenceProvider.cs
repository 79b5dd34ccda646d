/*
 * Stores app data as text files under the documents folder. Virtual hooks do the work, and the
 * public methods wrap them, logging each call and catching and logging any exception from read,
 * write and delete. Signed data is written as a hash line followed by the content, and it is only
 * returned while the hash still matches. Secure data is signed data stored under the key with a
 * "_secure_key_" prefix. The static constructor sets up the single instance and the salt used for
 * signing.
 */
using System;
using System.IO;
using System.Text;
using RallaTo.Common.Logging;
using RallaTo.Common.Utils;

namespace RallaTo.Platforms
{
    public class PersistenceProvider
    {
		public static string salt;
		
		private static readonly Logger _logger = Logger.create<PersistenceProvider>();

        public static PersistenceProvider instance { get; private set; }

		static PersistenceProvider()
		{
			var bytes = Convert.FromBase64String("QQBwAHAAUABlAHIAcwBpAHMAdABlAHIAQgBhAHMAZQA=");
			// Decoded from UTF-16 bytes, then appended to every value before hashing in getSign.
			salt = Encoding.Unicode.GetString(bytes, 0, bytes.Length);
			
			instance = new PersistenceProvider();
		}
		
        protected PersistenceProvider()
        {
		}

		public string readSecureData(string key)
		{
			_logger.warnFormat("reading secure: {0}", key);
			return readSecureDataImpl(key);
		}

		protected virtual string readSecureDataImpl(string key)
		{
			var urn = "_secure_key_" + key;
			// Checking existence first means a missing key returns null without reaching
			// readData's error log.
			return dataExists(urn) ? readSignedData(urn) : null;
		}
		
		public void writeSecureData(string key, string value)
		{
			_logger.warnFormat("writing secure: {0}", key);
			writeSecureDataImpl(key, value);
		}
		
		protected virtual void writeSecureDataImpl(string key, string data)
		{
			var urn = "_secure_key_" + key;
			writeSignedData(urn, data);
		}

		public void deleteSecureData(string key)
		{
			_logger.warnFormat("deleting secure: {0}", key);
			deleteSecureDataImpl(key);
		}

		protected virtual void deleteSecureDataImpl(string key)
		{
			var urn = "_secure_key_" + key;
			deleteData(urn);
		}

		public bool dataExists(string localPath)
		{
			return dataExistsImpl(localPath);
		}
		
		protected virtual bool dataExistsImpl(string localPath)
		{
			var fullPath = getLocalDataPath(localPath);
			return File.Exists(fullPath);
		}
		
		public void deleteData(string localPath)
		{
			_logger.warnFormat("deleting: {0}", localPath);

			try
			{
				deleteDataImpl(localPath);
			}
			catch (Exception exc)
			{
				_logger.errorFormat("cannot delete file: {0}", localPath);
				_logger.error(exc.Message);
			}
		}

		protected virtual void deleteDataImpl(string localPath)
		{
			var fullPath = getLocalDataPath(localPath);

			_logger.warnFormat("deleting: {0}", fullPath);

			File.Delete(fullPath);
		}
		
		public string readData(string localPath)
		{
			_logger.warnFormat("reading: {0}", localPath);

			string result = null;
			try
			{
				// Any exception leaves the result null, so callers see a failed read the same way
				// as missing data.
				result = readDataImpl(localPath);
			}
			catch (Exception exc)
			{
				_logger.errorFormat("cannot read file: {0}", localPath);
				_logger.error(exc.Message);
			}
			return result;
		}
		
		protected virtual string readDataImpl(string localPath)
		{
			var fullPath = getLocalDataPath(localPath);
			_logger.warnFormat("reading: {0}", fullPath);
			return FileUtil.readText(fullPath);
		}
		
		public string readSignedData(string localPath)
		{
			var data = readData(localPath);
			if (data == null)
				return null;

			// Only the first newline splits the text, so the content itself may contain newlines.
			int keyEnd = data.IndexOf('\n');
			if (keyEnd < 0)
			{
				_logger.error("Data sign is not valid!");
				return null;
			}
			var sign = data.Substring(0, keyEnd);
			var dataVal = data.Substring(keyEnd + 1);
			// Returns null and logs an error when the newline is missing or the hash differs, for
			// example after the file was edited.
			if (sign == getSign(dataVal))
				return dataVal;

			_logger.error("Data sign is not valid!");
			return null;
		}

		public void writeData(string localPath, string data)
		{
			_logger.warnFormat("writing: {0}", localPath);

			try
			{
				writeDataImpl(localPath, data);
			}
			catch (Exception exc)
			{
				_logger.errorFormat("cannot write file: {0}", localPath);
				_logger.error(exc.Message);
			}
		}
		
		protected virtual void writeDataImpl(string localPath, string data)
		{
			var fullPath = getLocalDataPath(localPath);
			_logger.debugFormat("writing: {0}", fullPath);
			
			// http://blogs.msdn.com/b/oldnewthing/archive/2011/08/18/10197530.aspx
			var tempPath = fullPath + ".temp";
			// Writing to the temporary file first means a failed write damages only that copy and
			// never the existing file. File.Replace needs an existing destination, so a first
			// write moves the file into place instead, and passing null keeps no backup.
			FileUtil.writeText(tempPath, data);
			// http://msdn.microsoft.com/en-us/library/xb35y8cx.aspx
			if (File.Exists(fullPath))
				File.Replace(tempPath, fullPath, null);
			else
				File.Move(tempPath, fullPath);
		}

		public void writeSignedData(string localPath, string data)
		{
			var dataSign = getSign(data);
			// For "abc", the file holds the MD5 text of "abc" plus the salt, then a newline, then
			// "abc".
			var clientData = dataSign + '\n' + data;
			writeData(localPath, clientData);
		}

		private string getLocalDataPath(string localPath)
		{
			return FileUtil.getDocPath(localPath);
		}
		
		private string getSign(string data)
		{
			return CryptoUtil.md5String(data + salt);
		}
    }
}
