using System;
using System.Data.Common;
using Microsoft.WindowsCE.Forms;
using Brarira.Framework;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// A class to represent the Geo::Scout System Configuration
    /// </summary>
    public class Configuration
    {
        int _databaseVersionMajor;
        int _databaseVersionMinor;
        int _databaseVersionBuild;
        string _deviceOwnerName;
        string _verificationCode;

        /// <summary>
        /// The default constructor for the Configuration object.
        /// </summary>
        public Configuration()
            : base()
        {
            Initialise();

            Data oD = Program.GetProgramData();
            using (DbCommand cmd = oD.SQLCommand(SQL.ConfigurationConfigurations))
            {
                DbDataReader rdr = oD.ExecuteSPReader(cmd);
                if (!rdr.Read())
                {
                    rdr.Close();
                    rdr.Dispose();
                    Initialise();
                    throw (new DataNotFoundException(Resources.lNotFoundSettings));
                }
                LoadData(rdr);
                rdr.Close();
                rdr.Dispose();
            }
            return;
        }

        /// <summary>
        /// A method called by the overloaded constructor when a database result is not found.
        /// </summary>
        protected void Initialise()
        {
        }

        /// <summary>
        /// A method to populate the Configuration object from a database reader.
        /// </summary>
        /// <param name="rdr">A DbDataReader object containing the database record.</param>
        protected void LoadData(DbDataReader rdr)
        {
            _databaseVersionMajor = Data.DBInt32(rdr[SQL.DatabaseVersionMajorField]);
            _databaseVersionMinor = Data.DBInt32(rdr[SQL.DatabaseVersionMinorField]);
            // The build number stays 0 when the build column cannot be read.
            _databaseVersionBuild = 0; //we didn't add the build in to the db when we created it...so use this to leave it blank
            // A failure at any step here leaves that field and all later ones unset. For example,
            // if the build column is missing, the owner name and code are never read.
            try
            {
                _databaseVersionBuild = Data.DBInt32(rdr[SQL.DatabaseVersionBuildField]);
                _deviceOwnerName = Data.DBString(rdr[SQL.DeviceOwnerNameField]);
                string buildStr = Data.DBString(rdr[SQL.VerificationCodeField]);
                _verificationCode = Cryptography.Decrypt(buildStr, Keys.GetConfigurationKey());
            }
            catch
            {
            }
        }

        /// <summary>
        /// A property representing the version of the Configurations table in the version table.
        /// </summary>
        public Version DatabaseVersion
        {
            get
            {
                return (new Version(_databaseVersionMajor, _databaseVersionMinor, _databaseVersionBuild));
            }
        }

        /// <summary>
        /// A property representing the Device Owner Name to be displayed when the PDA is turned on or the battery is dead.
        /// </summary>
        public string DeviceOwnerName
        {
            get { return (_deviceOwnerName); }
            set { _deviceOwnerName = value; }
        }

        /// <summary>
        /// A property representing the verification code sent to the device owner to confirm their email address
        /// </summary>
        public string VerificationCode
        {
            // The stored value is a 5-character code followed by the sent date. Only the first 5
            // characters are the code, so a stored value shorter than 5 makes Substring throw.
            get { return (string.IsNullOrEmpty(_verificationCode) ? string.Empty : _verificationCode.Substring(0, 5)); }
            set
            {
                // The setter keeps any date suffix after the new code, so the new code must be
                // exactly 5 characters or the date will be misread.
                if (string.IsNullOrEmpty(_verificationCode))
                    _verificationCode = value.PadLeft(5, '0');
                else
                {
                    string verCode = value;
                    if (_verificationCode.Length > 5)
                        verCode += _verificationCode.Substring(5);
                    _verificationCode = verCode;
                }
            }

        }

        /// <summary>
        /// A property representing the date the verification code was sent.
        /// </summary>
        public DateTime VerificationDate
        {
            get
            {
                if (string.IsNullOrEmpty(_verificationCode))
                    return (DateTime.MinValue);
                else
                    try
                    {
                        // Whatever comes after the first 5 characters is parsed as the date. An
                        // unparsable date gives DateTime.MinValue.
                        return (DateTime.Parse(_verificationCode.Substring(5), Program.CultureInfo.DateTimeFormat));
                    }
                    catch
                    {
                        return (DateTime.MinValue);
                    }
            }
            set
            {
                // With no code yet, MinDateString takes the code's place before the date is
                // appended. The date getter expects the code to be exactly 5 characters.
                if (string.IsNullOrEmpty(_verificationCode))
                    _verificationCode = Program.MinDateString;
                else
                    _verificationCode = _verificationCode.Substring(0, 5);
                _verificationCode += value.ToString(Program.CultureInfo.DateTimeFormat);
            }
        }

        /// <summary>
        /// A method to save the device owner name to the database so that it will be displayed when the PDA is turned on or the battery dies..
        /// </summary>
        public void Save()
        {
            Data oD = Program.GetProgramData();
            using (DbCommand cmd = oD.SQLCommand(SQL.ConfigurationSave))
            {
                oD.AddParameter(cmd, SQL.DeviceOwnerNameParam, _deviceOwnerName);
                // The combined code and date are stored encrypted under the configuration key.
                // LoadData decrypts them with the same key.
                string buildStr = Cryptography.Encrypt(_verificationCode, Keys.GetConfigurationKey());
                oD.AddParameter(cmd, SQL.VerificationCodeParam, buildStr);

                try
                {
                    oD.ExecuteSPNonQuery(cmd);
                }
                catch (DataWarningException dwe)
                {
                    throw (new WarningException(dwe.Message));
                }
            }
        }
    }
}
