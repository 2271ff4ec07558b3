/*
 * Keeps a rolling backup of the open project in a temporary file, using settings to detect a
 * backup left by a session that did not close down. The constructor keeps any such file as
 * RecoveryFilePath and claims a fresh temp file. After Activate, the timer's AutoSave writes to
 * that file and sets the active flag; CloseDownAutoBackup deletes the file and clears the flag.
 * Mutex serialises saves with timer switching.
 */
using System.Collections.Generic;
using WelsaRix.Properties;
using WelsaRix.UserInterface.Forms;
using GeneralUserInterfaceComponents.Forms;
using System;
using System.IO;
using System.Windows.Forms;
using GeneralUserInterfaceComponents.Helpers;
using CatalogueBasedPricing.Utilities;

namespace WelsaRix.ProjectStorage
{
	class AutoBackupManager
	{
		private readonly WelsaRixForm _owner;
		public readonly object Mutex = new object();
		public readonly bool Initialised;
		public readonly string InitialisationError;

		private readonly System.Timers.Timer _backupIntervalTimer = new System.Timers.Timer();
		public readonly string RecoveryFilePath;

		public AutoBackupManager(WelsaRixForm owner)
		{
			try
			{
				if (Settings.Default.AutoBackupActive)
					RecoveryFilePath = Settings.Default.AutoBackupFileName;

				_owner = owner;
				_backupIntervalTimer.Elapsed += AutoSave;
				_backupIntervalTimer.Interval = Settings.Default.AutoBackupInterval * 1000;
				_backupIntervalTimer.AutoReset = true;
				_backupIntervalTimer.Enabled = false;

				string tempFilePath = Path.GetTempFileName();

				Settings.Default.AutoBackupFileName = tempFilePath;
				Settings.Default.Save();
			}
			catch (Exception e)
			{
				InitialisationError = e.Message;
			}
			// Set even when the try block failed; InitialisationError then holds the message.
			Initialised = true;
		}

		public void Activate()
		{
			lock (Mutex)
				_backupIntervalTimer.Enabled = true;
		}

		public void Deactivate()
		{
			lock (Mutex)
				_backupIntervalTimer.Enabled = false;
		}

		/// <summary>
		/// A recovered project is saved into the new backup file before the old recovery file is
		/// deleted.
		/// </summary>
		public void AutoBackupDealtWith(bool recovered)
		{
			if (recovered)
				AutoSave(null, null);

			File.Delete(RecoveryFilePath);
		}
		public void CloseDownAutoBackup()
		{
			lock (Mutex)
				_backupIntervalTimer.Enabled = false;

			File.Delete(Settings.Default.AutoBackupFileName);

			Settings.Default.AutoBackupActive = false;
			Settings.Default.AutoBackupFileName = "";
			Settings.Default.Save();
		}

		void AutoSave(object sender, System.Timers.ElapsedEventArgs e)
		{
			lock (Mutex)
			{
				// we can't sensibly show a message box - it would be out of context
				List<string> report = new List<string>();

				// Runs on a timer thread, so the error report is passed to
				// FormUtilities.ThreadSafe with the owner form.
				if (!_owner.SaveProjectInternal(Settings.Default.AutoBackupFileName, null, report))
				{
					FormUtilities.ThreadSafe(_owner, () => InfoBoxForm.DisplayText(
						"Auto-backup is not able to store the project:",
						report,
						"Auto Backup Error", true, 1000, 400, true));
					return;
				}

				Settings.Default.AutoBackupActive = true;
				Settings.Default.Save();
			}
		}
	}
}
