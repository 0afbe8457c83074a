// Stand-in for the maker's licence library (HIPAABase.License), which is not available. It stands
// for a licence server and always refuses: no key, setting, date or file makes the program
// licensed. Only a test's own call of ProgramLicense(true) creates a licensed object.
using System;
using System.Windows.Forms;
using HIPAABase.Messages;
using HIPAAUtilities;

namespace HIPAABase.License
{
    public class ProgramLicense
    {
        public const string NoLicenseMessage = "There is no valid license for HIPAA Claim Status Responder.";

        private readonly bool licensed;

        internal ProgramLicense() : this(false)
        {
        }

        /// <summary>For tests only: the program itself never creates a licensed object.</summary>
        public ProgramLicense(bool licensed)
        {
            this.licensed = licensed;
        }

        public bool IsLicensed
        {
            get { return licensed; }
        }

        public bool DatabaseIsLicensed
        {
            get { return licensed; }
        }

        public bool MainKeyIsRevoked
        {
            get { return !licensed; }
        }

        /// <summary>True (and an error logged) when the licence is not valid.</summary>
        public bool CheckIncorrectLicenseInCmd(LogUtil log)
        {
            if (licensed) return false;
            log.ErrorMessage(NoLicenseMessage + " Nothing was processed.");
            return true;
        }
    }

    public static class ProgramLicenseCreator
    {
        /// <summary>Asks the licence server, which this stand-in is: the answer is always "not licensed".</summary>
        public static ProgramLicense License276(LogUtil log, RegistryUtil reg)
        {
            return new ProgramLicense();
        }
    }

    public class ProgramLicenseChecker
    {
        private readonly ProgramLicense license;
        private readonly bool commandLineMode;
        private readonly LogUtil log;
        private readonly Action stopCommand;

        public ProgramLicenseChecker(ProgramLicense license, bool commandLineMode, LogUtil log, Action stopCommand)
        {
            this.license = license;
            this.commandLineMode = commandLineMode;
            this.log = log;
            this.stopCommand = stopCommand;
        }

        public Form MainForm { get; set; }

        /// <summary>True means the program must stop.</summary>
        public bool ShowLicenseOnStartIfNeeded()
        {
            if (license != null && license.IsLicensed) return false;
            log?.ErrorMessage(ProgramLicense.NoLicenseMessage, "License");
            if (!commandLineMode && log != null && log.WithoutMessage) HIPAAMessageBox.ShowError(ProgramLicense.NoLicenseMessage, "License");
            return true;
        }

        public void CheckLicenseValidationResultsForCommandLine()
        {
            if (license != null && license.IsLicensed) return;
            log?.ErrorMessage(ProgramLicense.NoLicenseMessage);
            stopCommand?.Invoke();
        }
    }
}
