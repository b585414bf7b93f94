/*
 * Keeps one stored license per product in a table inside a SQL Server database or SAP HANA schema,
 * compares it with the license returned by the remote license service, and enforces expiry,
 * machine identity, user assignment and fiscal-id checks. Init has to run before the other
 * members, because it stores the database name, prefix, connection and environment data they read,
 * and it fills in missing SAP identifiers from the SLD server. CheckExpiration is the periodic
 * entry point: it can gate on the time of day, can upload environment data, records when it ran
 * and then hands over to the derived class's local or server check. Reads go through
 * GetCurrentLicense, which creates or migrates the table before it selects the newest row for the
 * product. AddLicense deletes the product's rows and then inserts a new one.
 */
using LicenseControl.DI;
using LicenseControl.DI.Exceptions;
using LicenseControl.DI.Repositorio;
using LicenseControl.DI.Repositories;
using LicenseControlLib.ApiRequests.Exceptions;
using LicenseControlLib.ApiRequests.Models;
using LicenseControlLib.ApiRequests.Repositories;
using LicenseControlLib.ApiRequests.Services;
using LicenseControlLib.DataExtraction;
using LicenseControlLib.Models;
using Nampula.Framework;
using SAPbobsCOM;
using SAPBusinessOneLicense;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace LicenseControlLib
{
    public abstract class LicenseServiceBase : IDisposable
    {
        /// <summary>
        /// Database name on SQL Server, or schema name on HANA, that holds the license table. Init
        /// sets it, and GetCurrentLicense throws while it is blank.
        /// </summary>
        protected string _dataBaseName;

        /// <summary>
        /// Passed to License.SetPrefix for every License object built by CreateLicense.
        /// </summary>
        protected string _prefix;

        public Dictionary<object, object> NofitierDictionary = new Dictionary<object, object>();

        /// <summary>
        /// Time of day of the last CheckExpiration that got past the hour gate. It stays null until
        /// the first run, so the first gated call always goes ahead. It holds no date, so a value
        /// from an earlier day still counts.
        /// </summary>
        public TimeSpan? UltimaVerificacaoEfetuada;

        /// <summary>
        /// Start of the first daily check window. The window ends at SegundaVerificacaoProgramada.
        /// </summary>
        public TimeSpan PrimeiraVerificacaoProgramada = new TimeSpan(10, 0, 0);

        public TimeSpan SegundaVerificacaoProgramada = new TimeSpan(16, 0, 0);

        protected DadosDoSistemaService _dadosDoSistemaService { get; set; }

        /// <summary>
        /// Stays null when Init gets no extraction service. DiasParaExpirarPeloServidor reaches it
        /// through ?. for that reason.
        /// </summary>
        protected IDataExtractionService _dataExtractionService;

        private bool _isDisposed;

        /// <summary>
        /// Created in the constructor and released in Dispose, together with _systemRepository.
        /// </summary>
        protected LicenseRepository _licenseRepository;

        protected SystemRepository _systemRepository;

        public LicenseParameters LicenseParameters { get; set; }

        /// <summary>
        /// Environment data given to Init. Init writes the database version, SAP version, HANA
        /// flag, SLD link and any missing SAP identifiers into that object.
        /// </summary>
        public DadosDoAmbiente AmbientDataCurrent { get; protected set; }

        public DbConnectionString ConnectionString { get; protected set; }

        public bool IsDisposed => _isDisposed;

        /// <summary>
        /// Only the two repositories are created here. Connection, environment and
        /// _dadosDoSistemaService stay unset until Init.
        /// </summary>
        protected LicenseServiceBase()
        {
            _isDisposed = false;
            _licenseRepository = new LicenseRepository();
            _systemRepository = new SystemRepository();
        }

        /// <summary>
        /// CheckExpiration calls this with only atConsoleOrService, so module stays null.
        /// </summary>
        public abstract void CheckExpirationLocal(string module = null, bool atConsoleOrService = false);

        /// <summary>
        /// CheckExpiration calls this with the parameters object it normalised, when
        /// CheckExpirationLocally is false.
        /// </summary>
        public abstract void CheckExpirationServer(LicenseParameters licenseParameters);

        /// <summary>
        /// True when the stored row has never recorded a check, or when at least three days have
        /// passed since its last check. Example: a last check on a Monday at 09:00 makes this
        /// return true from Thursday at 09:00 on. HaveToUpdateLicenseInDb uses it to force a
        /// refresh from the server.
        /// </summary>
        protected bool ForaDoPeriodoDeChecagem()
        {
            var license = GetCurrentLicense();
            // DateTime.MinValue marks a row that never got a check date. AddLicense sets one only
            // for a license that has a hash and has not expired.
            var issueNotCheckYet = license.LastCheckDate == DateTime.MinValue;
            var issueOutOfDate = DateTime.Now >= license.LastCheckDate.AddDays(3); // uma checagem a cada 3 dias
            return issueNotCheckYet || (!issueNotCheckYet && issueOutOfDate);
        }

        /// <summary>
        /// Allows at most one gated check in the window from 10:00 to 16:00 and one at or after
        /// 16:00. Traces: last 11:00 and now 14:00 gives false; last 11:00 and now 16:30 gives
        /// true; last 09:00 and now 12:00 gives true; last 09:00 and now 09:30 gives false.
        /// </summary>
        protected bool DeveEfetuarChecagem()
        {
            if (!UltimaVerificacaoEfetuada.HasValue)
                return true;

            // Once a check has run at or after SegundaVerificacaoProgramada (16:00 by default),
            // no further check is requested for the life of this instance.
            if (UltimaVerificacaoEfetuada >= SegundaVerificacaoProgramada)
                return false;

            // Local machine clock, unlike the database clock that DaysOfExpiration uses.
            var horaAtual = DateTime.Now.TimeOfDay;

            //Caso ja tenha passado pela segunda verificação programada, deve fazer a procura
            if (horaAtual >= SegundaVerificacaoProgramada)
                return true;

            if (UltimaVerificacaoEfetuada >= PrimeiraVerificacaoProgramada && UltimaVerificacaoEfetuada < SegundaVerificacaoProgramada)
                return false;

            if (horaAtual >= PrimeiraVerificacaoProgramada && horaAtual < SegundaVerificacaoProgramada)
                return true;

            return false;
        }

        /// <summary>
        /// Returns the server's product version on SQL Server, or M_DATABASE.VERSION on HANA. Init
        /// stores it in DataBaseVersion, and it travels with license and registration requests.
        /// </summary>
        protected string GetDataBaseVersion()
        {
            var connection = ConnectionString;
            var sql = "SELECT SERVERPROPERTY('productversion')";
            if (connection.IsHana())
                sql = "Select \"VERSION\" From \"M_DATABASE\"";
            return SqlDialect.ExecuteScalar<string>(sql, connection);
        }

        /// <summary>
        /// Maps one row of the SLD LicenseServers table. Port keeps 40000 when PORT holds no
        /// number. A DBNull value becomes an empty string through ToString, TryParse fails on it,
        /// and the default stays.
        /// </summary>
        private static SLDLicenseServers DataReaderToSLDLicenseServers(System.Data.IDataReader reader)
        {
            var result = new SLDLicenseServers
            {
                AccessUrl = reader["ACCESSURL"] as string,
                Name = reader["NAME"] as string,
                Port = 40000
            };

            if (int.TryParse((reader["PORT"] ?? string.Empty).ToString(), out int port))
                result.Port = port;

            return result;
        }

        public string ObterSLDLinkPeloBanco(DbConnectionString connectionString)
        {
            if (!TemOBancoSldDate(connectionString))
                return string.Empty;

            var linkServer = string.Empty;

            // The SLD data lives in the SLDDATA schema on HANA, and in a separate database called
            // SLDModel.SLDData on SQL Server.
            var sql = connectionString.IsHana() ? "SELECT \"NAME\", \"PORT\", \"ACCESSURL\" FROM \"SLDDATA\".\"LICENSESERVERS\";"
                                                : "SELECT NAME, PORT, ACCESSURL from [SLDModel.SLDData].[dbo].[LicenseServers];";
            var sldLicenseServers = SqlDialect.Get(sql, connectionString, (reader) => DataReaderToSLDLicenseServers(reader)).FirstOrDefault() ?? new SLDLicenseServers();

            if (Uri.IsWellFormedUriString(sldLicenseServers.AccessUrl, UriKind.Absolute))
            {
                var accessUrlFormated = new Uri(sldLicenseServers.AccessUrl);

                linkServer = $"{accessUrlFormated.Scheme}://{accessUrlFormated.Host}:{accessUrlFormated.Port}";

                // The rebuilt string is checked again, so only a well-formed absolute URI leaves
                // this branch.
                if (!Uri.IsWellFormedUriString(linkServer, UriKind.Absolute))
                    linkServer = string.Empty;
            }

            // Fallback when there is no usable AccessUrl. The scheme is always https, with the
            // port from DataReaderToSLDLicenseServers.
            if (string.IsNullOrWhiteSpace(linkServer) && !string.IsNullOrWhiteSpace(sldLicenseServers.Name))
            {
                linkServer = $"https://{sldLicenseServers.Name}:{sldLicenseServers.Port}";

                if (!Uri.IsWellFormedUriString(linkServer, UriKind.Absolute))
                    linkServer = string.Empty;
            }

            return linkServer ?? string.Empty;
        }

        /// <summary>
        /// Guard that stops the LicenseServers query from running when the SLD store is absent from
        /// this server. The store name depends on the platform.
        /// </summary>
        private bool TemOBancoSldDate(DbConnectionString connectionString)
        {
            var sqlSldDataName = connectionString.IsHana() ? "SLDDATA" : "SLDModel.SLDData";
            return SqlDialect.DbExits(connectionString, sqlSldDataName);
        }

        /// <summary>
        /// The order of steps matters. Fields are assigned before GetDataBaseVersion and
        /// GetSapVersion, because both read ConnectionString. The SLD link is resolved before
        /// PreencherIdentificadoresDoSAPSeVazios, which throws when the link is empty. The three
        /// identifier checks run last, so they see the filled values. LicenseParameters is reset to
        /// defaults on every call.
        /// </summary>
        public void Init(string dataBase, string prefix, DadosDoAmbiente dadosDoAmbiente, DbConnectionString connectionString, IDataExtractionService dataExtractionService = null)
        {
            // Product name and logged user are checked before any database work takes place.
            if (string.IsNullOrWhiteSpace(dadosDoAmbiente.ProductName))
                throw new Exception("Nome do produto deve ser informado");

            if (string.IsNullOrWhiteSpace(dadosDoAmbiente.LoggedUser))
                throw new Exception("Nome do usuário logado deve ser informado");

            _dataBaseName = dataBase;
            _prefix = prefix;
            ConnectionString = connectionString;
            AmbientDataCurrent = dadosDoAmbiente;
            LicenseParameters = new LicenseParameters();
            _dadosDoSistemaService = new DadosDoSistemaService(connectionString);
            _dadosDoSistemaService.dataExtractionService = dataExtractionService;
            _dataExtractionService = dataExtractionService;
            dadosDoAmbiente.DataBaseVersion = GetDataBaseVersion();
            dadosDoAmbiente.SapVersion = GetSapVersion();
            dadosDoAmbiente.IsHana = ConnectionString.IsHana();

            // A link given by the caller wins. Otherwise the link is read from the SLD tables and
            // may stay empty.
            if (string.IsNullOrWhiteSpace(dadosDoAmbiente.SLDLink))
                dadosDoAmbiente.SLDLink = ObterSLDLinkPeloBanco(connectionString);

            // The SLD server is only queried when the identifiers were not supplied. The method is
            // virtual, so a derived class can fill them another way.
            if (!dadosDoAmbiente.IdentificadoresDoSAPForamInformados())
                PreencherIdentificadoresDoSAPSeVazios(dadosDoAmbiente);

            // Final guards, applied after the fill step: any identifier still blank makes Init
            // fail.
            if (string.IsNullOrWhiteSpace(dadosDoAmbiente.HardwareKey))
                throw new Exception("HardwareKey deve ser informado");

            if (string.IsNullOrWhiteSpace(dadosDoAmbiente.SystemNumber))
                throw new Exception("SystemNumber deve ser informado");

            if (string.IsNullOrWhiteSpace(dadosDoAmbiente.InstallNumber))
                throw new Exception("InstallNumber deve ser informado");
        }

        /// <summary>
        /// A null argument becomes defaults. With ValidateHour set, DeveEfetuarChecagem can skip
        /// the whole call. The timestamp is recorded before the actual check, so a check that
        /// throws still counts for the hour gate. Calls without ValidateHour update the timestamp
        /// too, which affects later gated calls.
        /// </summary>
        public void CheckExpiration(LicenseParameters licenseParameters)
        {
            licenseParameters = licenseParameters ?? new LicenseParameters();
            LicenseParameters = licenseParameters ?? new LicenseParameters();
            if (licenseParameters.ValidateHour)
            {
                if (!DeveEfetuarChecagem())
                    return;
            }
            // Failures while uploading environment data are only logged, so they never stop the
            // license check.
            if (licenseParameters.ExtractData)
                ExtrairDadosPadraoDoAmbiente();
            UltimaVerificacaoEfetuada = DateTime.Now.TimeOfDay;
            if (licenseParameters.CheckExpirationLocally)
                CheckExpirationLocal(atConsoleOrService: licenseParameters.AtConsoleOrService);
            else
                CheckExpirationServer(licenseParameters);
        }

        /// <summary>
        /// Decodes the key, stores it through AddLicense, and then reads the license back from the
        /// database. The result therefore reflects the stored row, including the hash taken from
        /// its column.
        /// </summary>
        public LicenseInfo AddKey(string key, string hashId = null)
        {
            var licInfo = LicenseInfoService.GetLicense(key);
            AddLicense(licInfo, hashId);
            return GetLicenseInfo();
        }

        /// <summary>
        /// Counts only strictly positive values up to the threshold. With the default of 7: 7 days
        /// gives true, 8 gives false, 0 gives false, and any negative value gives false.
        /// </summary>
        public bool IsNearExpiration(int daysOfExpiration, int daysToConsiderNear = 7)
        {
            return daysOfExpiration > 0 && daysOfExpiration <= daysToConsiderNear;
        }

        /// <summary>
        /// Expired means negative days, so a license ending today (0) still passes. Example: expiry
        /// at 10:00 and database time 20:00 on the same day is a -10 h span, whose Days is 0, so
        /// this returns false.
        /// </summary>
        public bool IsExpiration(string moduleName)
        {
            return DaysOfExpiration(moduleName) < 0;
        }

        /// <summary>
        /// True only when product, system and install numbers match (IsEqual treats null and blank
        /// as equal), the database copy has no hardware key and the server copy has one. A stored
        /// key leads to false even when the two keys differ.
        /// </summary>
        protected bool HardwareKeyWasUpdatedInServer(LicenseInfo licInfoInDb, LicenseInfo licInfoInServer)
        {
            var systemInfoInDbAndServerAreSame =
            IsEqual(licInfoInDb?.ProductName, licInfoInServer?.ProductName) &&
            IsEqual(licInfoInDb?.SystemNumber, licInfoInServer?.SystemNumber) &&
            IsEqual(licInfoInDb?.InstallNumber, licInfoInServer?.InstallNumber);

            var haveHardwareKeyInDb = !string.IsNullOrEmpty(licInfoInDb?.HardwareKey);
            var haveHardwareKeyInServer = !string.IsNullOrEmpty(licInfoInServer?.HardwareKey);

            if (systemInfoInDbAndServerAreSame)
            {
                if (!haveHardwareKeyInDb)
                    return haveHardwareKeyInServer;
            }

            return false;
        }

        /// <summary>
        /// True when each linked user on one side also appears on the other, in both directions.
        /// The comparison ignores order and duplicates, is case-sensitive, and gives true for two
        /// empty lists. Both LinkedUsers collections must be non-null. The caller only checks that
        /// the two LicenseInfo objects exist.
        /// </summary>
        protected bool CheckingIfHashNeedsToBeUpdated(LicenseInfo licInfoInDb, LicenseInfo licInforInServer)
        {
            var todosOServerSaoNaoNulos = licInfoInDb.LinkedUsers.All(x => licInforInServer.LinkedUsers.Contains(x));
            var todosOsDbSaoNaoNulos = licInforInServer.LinkedUsers.All(x => licInfoInDb.LinkedUsers.Contains(x));

            return todosOServerSaoNaoNulos && todosOsDbSaoNaoNulos;
        }

        /// <summary>
        /// Joins six reasons with OR. A null side becomes an empty hash and DateTime.MinValue.
        /// Trace with both sides null: hashes equal, dates equal, nothing found on the server, no
        /// day check, no users, no hardware key on the server, so the result is false. Trace with
        /// equal hashes and dates and a last check four days ago: daysChecking makes it true.
        /// </summary>
        protected bool HaveToUpdateLicenseInDb(LicenseInfo licInfoInDb, LicenseInfo licInfoInServer)
        {
            var hashInDbTemp = licInfoInDb?.HashLicenseId;
            var hashInDb = hashInDbTemp == null ? string.Empty : hashInDbTemp;

            var hashInServer = licInfoInServer?.HashLicenseId ?? string.Empty;
            var isDiferentHashId = !hashInDb.Equals(hashInServer);

            var dateValidationInDb = licInfoInDb?.DateExpiration ?? DateTime.MinValue;
            var dateValidationInServer = licInfoInServer?.DateExpiration ?? DateTime.MinValue;
            var isDifferentExpValidation = !dateValidationInDb.Equals(dateValidationInServer);

            var foundLicInfoInDb = licInfoInDb != null;
            var foundLicInfoInServer = licInfoInServer != null;

            var noLicInDbButFoundInServer = !foundLicInfoInDb && foundLicInfoInServer;
            // ForaDoPeriodoDeChecagem reads the stored row again, so this line runs another
            // database query.
            var daysChecking = foundLicInfoInDb && !string.IsNullOrWhiteSpace(hashInServer) && ForaDoPeriodoDeChecagem();

            var haveToUpdateUsers = foundLicInfoInDb && foundLicInfoInServer && CheckingIfHashNeedsToBeUpdated(licInfoInDb, licInfoInServer);

            var isNeedToUpdate = isDiferentHashId ||
                                 isDifferentExpValidation ||
                                 HardwareKeyWasUpdatedInServer(licInfoInDb, licInfoInServer) ||
                                 noLicInDbButFoundInServer ||
                                 daysChecking || haveToUpdateUsers;

            return isNeedToUpdate;
        }

        /// <summary>
        /// Returns an empty LicenseInfo instead of null when no key is stored, so callers such as
        /// DaysOfExpiration and IsSystemInfoSame get an object. HasAnyLicense and the later read
        /// each call GetCurrentLicense, so the table checks run twice.
        /// </summary>
        public LicenseInfo GetLicenseInfo()
        {
            if (!HasAnyLicense())
                return new LicenseInfo();

            return GetLicenseInfoFromDbOrNull();
        }

        /// <summary>
        /// Null when the stored row has an empty key, which includes the blank License returned
        /// when no row exists. The hash is kept in its own column and is copied onto the decoded
        /// info here.
        /// </summary>
        protected LicenseInfo GetLicenseInfoFromDbOrNull()
        {
            var license = GetCurrentLicense();
            LicenseInfo licenseInfo = null;
            if (!string.IsNullOrEmpty(license.LicenceKey))
            {
                licenseInfo = LicenseInfoService.GetLicense(license.LicenceKey);
                licenseInfo.HashLicenseId = license.HashLicenseId;
            }
            return licenseInfo;
        }

        /// <summary>
        /// Reads the database copy and then asks the server, passing the database copy only so it
        /// can set the license type. When the server returns a license, it is saved if needed,
        /// checked against this environment and returned. Otherwise the database copy, which may be
        /// null, is returned. AddLicense runs the same IsSystemInfoSame test and throws first when
        /// the data doesn't match.
        /// </summary>
        protected LicenseInfo GetLicenseInfoFromServerOrDB(bool saveIfOnlyInServer = true)
        {
            var licInfoInDb = GetLicenseInfoFromDbOrNull();
            var licInfoInServer = GetLicenseInfoFromServer(licInfoInDb);

            var foundLicInfoInDb = licInfoInDb != null;
            var foundLicInfoInServer = licInfoInServer != null;

            //Caso não tenha achado nada no banco e achou no servidor, deve salvar
            //caso não tenha achado nada no banco e não tenha achado nada no 
            //servidor, ai caira fora nas proximas verificações
            var shouldToSaveLicInDb = saveIfOnlyInServer && !foundLicInfoInDb && foundLicInfoInServer;
            // Saving replaces the product's stored rows with the server's decoded license and
            // hash.
            var haveToUpdateLicenseInDb = HaveToUpdateLicenseInDb(licInfoInDb, licInfoInServer);
            if (shouldToSaveLicInDb || haveToUpdateLicenseInDb) 
                AddLicense(licInfoInServer, licInfoInServer.HashLicenseId);
            
            if (foundLicInfoInServer)
            {
                ThrowExceptionOnLicInfoDifferentFromDb(licInfoInServer);
                return licInfoInServer;
            }

            return licInfoInDb;
        }

        /// <summary>
        /// Sends "P" for a production license and "H" for any other type. Null means no license is
        /// known yet, and the request then carries no type.
        /// </summary>
        protected string LicenseTypeForServer(LicenseInfo licInfo = null)
        {
            string licType = null;

            if (licInfo != null)
            {
                licType = licInfo.LicenceType == LicenceTypeEnum.Production ? "P" : "H";
            }

            return licType;
        }

        /// <summary>
        /// Asks the server whether the license is fine, sending its hash, the SAP user count and
        /// any fiscal ids, and returns the day count from the reply.
        /// </summary>
        protected int? DiasParaExpirarPeloServidor(LicenseInfo licInfo, LicenseParameters licenseParameters)
        {
            var requisicaoDaLicencaOk = new RequisicaoDaLicencaOk()
            {
                HashLicenseId = licInfo.HashLicenseId,
                BuscarDiasParaExpirar = true,
                QuantidadeDeUsuarios = this._dadosDoSistemaService.ObterContagemDeUsuarios().ContagemDeUsuarios
        };

            // Extracted fiscal ids are used only when the caller passed none explicitly. A missing
            // extraction service leaves Cnpjs null.
            if (licenseParameters.SendSearchedFiscalIds && !licenseParameters.FiscalIds.Any())
                requisicaoDaLicencaOk.Cnpjs = _dataExtractionService?.GetFiscalIds();

            // Explicit fiscal ids always take the place of any extracted ones.
            if (licenseParameters.FiscalIds.Any())
                requisicaoDaLicencaOk.Cnpjs = licenseParameters.FiscalIds;

            var retornoDaLicencaOk = _licenseRepository.LicencaOk(requisicaoDaLicencaOk);

            var diasParaExpirar = !requisicaoDaLicencaOk.BuscarDiasParaExpirar ? (int?)null : retornoDaLicencaOk.DiasParaExpirar;

            // A missing day count stays null, so the caller can tell it apart from zero.
            return diasParaExpirar;
        }

        /// <summary>
        /// Uploads the environment data to the server. Any exception is written to the temp log
        /// instead of being rethrown.
        /// </summary>
        protected void ExtrairDadosPadraoDoAmbiente()
        {
            try
            {
                _dadosDoSistemaService.SalvarDadosDoSistemaNoServidor(AmbientDataCurrent);
            }
            catch (Exception ex)
            {
                WriteErrorLog(ex);
            }
        }

        protected void ThrowExceptionOnLicInfoDifferentFromDb(LicenseInfo licInfo)
        {
            var systemInfoOk = IsSystemInfoSame(licInfo);

            if (!systemInfoOk)
                throw new Exception("Os dados do sistema não correspondem com os encontrados no ambiente onde esta sendo instalado o addon.");
        }

        /// <summary>
        /// Uses the database clock through DaysOfExpiration. Day 0 passes, and only negative values
        /// throw, with the product name.
        /// </summary>
        public void LancarExcecaoSeLicencaExpiradaLocalmente(string moduleName = null, LicenseInfo licInfo = null)
        {
            if (DaysOfExpiration(moduleName, licInfo) < 0)
                throw new LicencaExpiradaException(AmbientDataCurrent.ProductName);
        }

        /// <summary>
        /// Works in two modes, chosen by the license's ValidaUsuario flag. In strict mode the
        /// logged user must be linked, except for a SAP user named "Support". A super user who is
        /// not linked gets LimiteMaximoUsuariosPorLicencaException, and other users get a plain
        /// Exception. In lenient mode an unlinked user is registered with the server, and the
        /// server's user list and flag are written back into the stored key. A later call may then
        /// run in strict mode.
        /// </summary>
        protected void ControlLicenseUsers(LicenseInfo currentLicenseHashInfo)
        {
            
            var isUserNotInLicense = !ExistsLoggedUserOnLicense(currentLicenseHashInfo);

            if (currentLicenseHashInfo.ValidaUsuario)
            {
                // The SAP user lookup happens only in strict mode.
                var usuario = _dadosDoSistemaService.ObterUsuarioDoSapPor(AmbientDataCurrent.LoggedUser);
                var superUser = usuario.SuperUsuario == "Y";
                if (isUserNotInLicense 
                    && usuario.NomeDoUsuario != "Support")
                {
                    var errorMessage = "Usuario não atribuido a licença, não será possivel continuar o uso do Add-on";
                    if (superUser)
                        throw new LimiteMaximoUsuariosPorLicencaException(errorMessage);
                    else
                        throw new Exception(errorMessage);
                }
            }
            else
            {
                if (isUserNotInLicense)
                {
                    // RegisterUserAndGetAllLinkedInServer returns an empty response without
                    // calling the server when the row has no hash. The user list and flag are then
                    // taken from that empty response.
                    var license = GetCurrentLicense();
                    var linkedUserResponse = RegisterUserAndGetAllLinkedInServer(license, currentLicenseHashInfo);
                    currentLicenseHashInfo.LinkedUsers = linkedUserResponse.NomeDeUsuarios;
                    currentLicenseHashInfo.ValidaUsuario = linkedUserResponse.ValidaUsuarios;
                    // The key is encoded again from the modified info and then updated in the same
                    // row, so the new user list survives restarts.
                    var key = LicenseInfoService.GetKey(currentLicenseHashInfo);
                    license.LicenceKey = key;
                    license.Update(ConnectionString);
                }
            }
        }

        /// <summary>
        /// The match ignores case, because both sides go through ToUpper. A null license counts as
        /// not linked.
        /// </summary>
        protected bool ExistsLoggedUserOnLicense(LicenseInfo currentLicenseInfo)
        {
            return currentLicenseInfo != null && currentLicenseInfo.LinkedUsers.Any(user => user.ToUpper() == AmbientDataCurrent.LoggedUser.ToUpper());
        }

        /// <summary>
        /// Without a stored hash there is nothing to send, so a default response comes back.
        /// </summary>
        protected RetornoDosUsuariosDaLicenca RegisterUserAndGetAllLinkedInServer(License license, LicenseInfo licenseInfo)
        {
            if (string.IsNullOrEmpty(license.HashLicenseId))
                return new RetornoDosUsuariosDaLicenca();

            var requestHashByUser = new RequisicaoDosUsuariosDaLicenca
            {
                HashLicenseId = license.HashLicenseId,
                NomeUsuario = AmbientDataCurrent.LoggedUser
            };

            return _licenseRepository.GetLinkedUsersFromLicense(requestHashByUser);
        }

        /// <summary>
        /// A key made only of whitespace counts as no license.
        /// </summary>
        public bool HasAnyLicense()
        {
            var license = GetCurrentLicense();
            return !string.IsNullOrWhiteSpace(license.LicenceKey);
        }

        /// <summary>
        /// Verdicts for each fiscal id are cached in the row's CnpjDataCheck column. A cached
        /// verdict is returned directly; otherwise the server is asked. A
        /// CNPJNaoValidoParaProdutoPedidoException becomes a cached false and a log entry. Any
        /// other exception escapes and nothing is cached.
        /// </summary>
        public bool VerificarCnpjValido(string cnpj)
        {
            var license = GetCurrentLicense();
            var listaSalva = ServicoVerificacaoDeCnpj.ObterListaParaString(license.CnpjDataCheck);
            try
            {
                var cnpjValido = CnpjValidoLocalmenteOuPeloServer(cnpj, listaSalva);

                AtualizarCnpjDataCheck(cnpj, license, listaSalva, cnpjValido);

                return cnpjValido;
            }
            catch (CNPJNaoValidoParaProdutoPedidoException ex)
            {
                bool cnpjValido = false;

                AtualizarCnpjDataCheck(cnpj, license, listaSalva, cnpjValido);

                WriteErrorLog(ex);

                return cnpjValido;
            }
        }

        /// <summary>
        /// A null result from the local lookup means no cached verdict. The server call reports
        /// rejection only by throwing, so a normal return means the id is valid. A stored license
        /// must exist, because its hash is read.
        /// </summary>
        private bool CnpjValidoLocalmenteOuPeloServer(string cnpj, List<CNPJVerificado> listaSalva)
        {
            var cnpjValidoLocalmente = ServicoVerificacaoDeCnpj.CNPJValidoLocalmente(listaSalva, cnpj);

            if (cnpjValidoLocalmente != null)
                return cnpjValidoLocalmente.Value;

            var licenseInfo = GetLicenseInfoFromDbOrNull();
            var requisicaoDoCnpjValido = new RequisicaoDoCnpjValido()
            {
                HashLicenseId = licenseInfo.HashLicenseId,
                CNPJ = cnpj
            };
            _licenseRepository.CNPJValido(requisicaoDoCnpjValido);

            return true;
        }

        /// <summary>
        /// Updates the in-memory list, serialises it into the column value and writes the row back.
        /// </summary>
        private void AtualizarCnpjDataCheck(string cnpj, License license, List<CNPJVerificado> listaSalva, bool cnpjValido)
        {
            ServicoVerificacaoDeCnpj.AtualizarListaComCNPJ(listaSalva, cnpj, cnpjValido);
            license.CnpjDataCheck = ServicoVerificacaoDeCnpj.ObterStringParaLista(listaSalva);
            license.Update(ConnectionString);
        }

        /// <summary>
        /// Builds the request from the environment data. The licenseInfo argument only decides
        /// TipoSistema. The returned key is decoded and the hash from the reply is attached to it.
        /// </summary>
        protected LicenseInfo GetLicenseInfoFromServer(LicenseInfo licenseInfo = null)
        {
            var requisicaoDaChaveDaLicenca = new RequisicaoDaChaveDaLicenca()
            {
                Codigo = AmbientDataCurrent.ProductName,
                SystemId = AmbientDataCurrent.SystemNumber,
                InstallId = AmbientDataCurrent.InstallNumber,
                TipoSistema = LicenseTypeForServer(licenseInfo),
                HardwareKey = AmbientDataCurrent.HardwareKey,
                VersaoDoAddon = AmbientDataCurrent.AddOnVersion,
                Banco = AmbientDataCurrent.DataBase,
                VersaoDoBanco = AmbientDataCurrent.DataBaseVersion,
                VersaoDoSap = AmbientDataCurrent.SapVersion
            };

            var retornoDaChaveDaLicenca = _licenseRepository.ChaveDaLicenca(requisicaoDaChaveDaLicenca);

            var licInfo = LicenseInfoService.GetLicense(retornoDaChaveDaLicenca.Licenca);
            licInfo.HashLicenseId = retornoDaChaveDaLicenca.HashLicenseId;

            return licInfo;
        }

        /// <summary>
        /// Goes through IsEqual, so with no stored hash a null or blank argument also returns true.
        /// </summary>
        public bool CompareLicenses(string licenseHashId)
        {
            var license = GetCurrentLicense();
            return IsEqual(license.HashLicenseId, licenseHashId);
        }

        /// <summary>
        /// With a module name, only that module's type counts, and a module that is absent gives
        /// false. Module names are matched exactly and with case.
        /// </summary>
        protected bool IsProductionLicense(string moduleName, LicenseInfo licenseInfo = null)
        {
            licenseInfo = licenseInfo ?? GetLicenseInfo();

            if (!string.IsNullOrWhiteSpace(moduleName))
            {
                var moduleInfo = licenseInfo.Modules.FirstOrDefault(c => c.ProductName == moduleName);
                return moduleInfo != null && moduleInfo.LicenceType == LicenceTypeEnum.Production;
            }

            return licenseInfo.LicenceType == LicenceTypeEnum.Production;
        }

        /// <summary>
        /// Only an explicit "N" blocks the user, so any other value, null included, passes. The
        /// triggering exception is kept as the inner exception.
        /// </summary>
        protected void ThrowErrorIfUserNotASuperUser(Exception ex = null)
        {
            var userCom = _dadosDoSistemaService.ObterUsuarioDoSapPor(AmbientDataCurrent.LoggedUser);
            if (userCom.SuperUsuario == "N")
                throw new Exception("Usuario não é super usuário, não será possivel abrir administração de licença", ex);
        }

        /// <summary>
        /// The hardware key must match, or the license may have none while the environment has one.
        /// After that, product, system and install numbers must all match. Example: a license with
        /// a blank key and an environment key "X" moves on to the other three checks.
        /// </summary>
        protected bool IsSystemInfoSame(LicenseInfo licenseInfo = null)
        {
            licenseInfo = licenseInfo ?? GetLicenseInfo();

            if (IsEqual(licenseInfo.HardwareKey, AmbientDataCurrent.HardwareKey) || (string.IsNullOrWhiteSpace(licenseInfo.HardwareKey) && !string.IsNullOrWhiteSpace(AmbientDataCurrent.HardwareKey)))
                if (IsEqual(licenseInfo.ProductName, AmbientDataCurrent.ProductName))
                    if (IsEqual(licenseInfo.SystemNumber, AmbientDataCurrent.SystemNumber))
                        return IsEqual(licenseInfo.InstallNumber, AmbientDataCurrent.InstallNumber);
            return false;
        }

        /// <summary>
        /// Null, empty and all-whitespace strings all count as empty. Anything else must match
        /// exactly, with case and padding, so " a" differs from "a".
        /// </summary>
        protected bool IsEqual(string from, string to)
        {
            if (string.IsNullOrWhiteSpace(from))
                from = string.Empty;

            if (string.IsNullOrWhiteSpace(to))
                to = string.Empty;

            return from == to;
        }

        /// <summary>
        /// Takes the date from the database server, so expiry does not depend on the client's
        /// clock.
        /// </summary>
        protected DateTime GetServerDate()
        {
            var sql = "Select GetDate()";
            if (ConnectionString.IsHana())
                sql = "SELECT current_timestamp FROM DUMMY";
            return SqlDialect.ExecuteScalar<DateTime>(sql, ConnectionString);
        }

        /// <summary>
        /// TimeSpan.Days truncates toward zero: expiry in 36 h gives 1, 12 h ago gives 0, 30 h ago
        /// gives -1. With a module name, that module has to be present in license.Modules.
        /// </summary>
        protected int DaysOfExpiration(string moduleName = null, LicenseInfo license = null)
        {
            license = license ?? GetLicenseInfo();
            var serverDate = GetServerDate();

            if (!string.IsNullOrWhiteSpace(moduleName))
            {
                var module = license.Modules.FirstOrDefault(c => c.ProductName == moduleName);

                return module.DateExpiration.Subtract(serverDate).Days;
            }
            return license.DateExpiration.Subtract(serverDate).Days;
        }

        /// <summary>
        /// Checks product and database name, then returns the newest row, or a blank unsaved
        /// License with Id 0. It never returns null.
        /// </summary>
        protected License GetCurrentLicense()
        {
            if (string.IsNullOrWhiteSpace(AmbientDataCurrent.ProductName))
                throw new Exception("Produto não foi informado");

            if (string.IsNullOrWhiteSpace(_dataBaseName))
                throw new Exception("Banco de dados não foi informado.");

            var license = CreateLicense();
            return GetLastOrCreateFirst(license);
        }

        /// <summary>
        /// A blank License bound to the database and prefix. Its TableName drives every table check
        /// and query below.
        /// </summary>
        protected License CreateLicense()
        {
            var license = new License(_dataBaseName);
            license.SetPrefix(_prefix);
            return license;
        }

        /// <summary>
        /// Deletes every row of the current product after making sure the table exists. AddLicense
        /// calls this right before inserting, which leaves one row per product.
        /// </summary>
        public void RemoveLastLicenses()
        {
            var license = CreateLicense();
            CreateTableIfNoExist(license.TableName);
            var connection = ConnectionString;
            var productName = EscapeSqlLiteral(AmbientDataCurrent.ProductName);
            if (connection.IsHana())
                SqlDialect.ExecuteSql($"DELETE FROM \"{license.DBName}\".\"{license.TableName}\" where \"ProductName\" = '{productName}'", connection);
            else
                SqlDialect.ExecuteSql($"DELETE [{license.DBName}].[dbo].[{license.TableName}] where ProductName = '{productName}'", connection);
        }

        /// <summary>
        /// Id 0 marks the blank License returned when the product has no row.
        /// </summary>
        public string GetPluginIdHash()
        {
            var license = GetCurrentLicense();
            if (license == null || license.Id == 0) 
                throw new Exception("Não existe licença pra esse produto");

            return license.HashLicenseId;
        }
        /// <summary>
        /// Makes sure the table and its migrated columns exist, then selects the product's row with
        /// the highest Id. No row is inserted here. When nothing matches, a new blank License is
        /// returned.
        /// </summary>
        protected License GetLastOrCreateFirst(License license)
        {
            CreateTableIfNoExist(license.TableName);
            var connectionString = ConnectionString;
            var productName = EscapeSqlLiteral(AmbientDataCurrent.ProductName);
            License dbQueryLicense = null;
            if (connectionString.IsHana())
                dbQueryLicense = SqlDialect.Get($"SELECT TOP 1 * FROM \"{_dataBaseName}\".\"{license.TableName}\" WHERE \"{License.FieldsName.ProductName}\" = '{productName}' ORDER BY \"{License.FieldsName.Id}\" DESC",
                        connectionString, (reader) => DataReaderToLicense(reader)).FirstOrDefault();
            else
                dbQueryLicense = SqlDialect.Get($"SELECT TOP 1 * FROM [{_dataBaseName}]..[{license.TableName}] WHERE {License.FieldsName.ProductName} = '{productName}' ORDER BY {License.FieldsName.Id} DESC",
                        connectionString, (reader) => DataReaderToLicense(reader)).FirstOrDefault();
            // DataReaderToLicense sets neither field, so they are copied here, giving the result
            // the same target as CreateLicense.
            dbQueryLicense = dbQueryLicense ?? new License();
            dbQueryLicense.TableName = license.TableName;
            dbQueryLicense.DBName = _dataBaseName;
            return dbQueryLicense;
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal: a'b becomes
        /// a''b, and null becomes an empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Returns the number of matching columns, so any value above 0 means the column exists.
        /// HANA reads SYS.TABLE_COLUMNS and returns a long that is converted here. SQL Server reads
        /// that database's sys.columns, filtered by the table's OBJECT_ID.
        /// </summary>
        protected int ExistsColumn(string column, string tableName)
        {
            if (ConnectionString.IsHana())
            {
                return Convert.ToInt32(SqlDialect.ExecuteScalar<long>($"Select COUNT(TABLE_NAME) From SYS.TABLE_COLUMNS WHERE SCHEMA_NAME = '{_dataBaseName}' AND TABLE_NAME = '{tableName}' AND COLUMN_NAME = '{column}' ", ConnectionString));
            }

            var sql = $@"SELECT COUNT([{_dataBaseName}].[SYS].[COLUMNS].NAME) 
	                                            FROM [{_dataBaseName}].[SYS].[COLUMNS] 
	                                            WHERE [{_dataBaseName}].[SYS].[COLUMNS].NAME = '{column}' 
	                                            AND [{_dataBaseName}].[SYS].[COLUMNS].OBJECT_ID = OBJECT_ID('{_dataBaseName}..{tableName}');";

            return SqlDialect.ExecuteScalar<int>(sql, ConnectionString);
        }

        /// <summary>
        /// Adds the nullable HashLicenseId column when it is missing, so rows from tables created
        /// without it can still be read.
        /// </summary>
        protected void AddHashLicenseIdColumn(string tableName)
        {
            var hashLicenseIdColumn = "HashLicenseId";
            var existsColumn = ExistsColumn(hashLicenseIdColumn, tableName);

            if (existsColumn <= 0)
            {
                var sql = $@"ALTER TABLE [{_dataBaseName}]..[{tableName}] 
                                             ADD {hashLicenseIdColumn} nvarchar(4000) NULL;";
                if (ConnectionString.IsHana())
                    sql = $"ALTER TABLE \"{_dataBaseName}\".\"{tableName}\" ADD(\"{hashLicenseIdColumn}\" NVARCHAR(4000) NULL)";

                SqlDialect.ExecuteSql(sql, ConnectionString);
            }
        }

        /// <summary>
        /// Same migration for LastCheck, which DataReaderToLicense also reads.
        /// </summary>
        protected void AddLastCheckColumn(string tableName)
        {
            var lastCheckColumn = "LastCheck";
            var existsColumn = ExistsColumn(lastCheckColumn, tableName);

            if (existsColumn <= 0)
            {
                var sql = $@"ALTER TABLE [{_dataBaseName}]..[{tableName}] 
                                             ADD {lastCheckColumn} nvarchar(4000) NULL;";
                if (ConnectionString.IsHana())
                    sql = $"ALTER TABLE \"{_dataBaseName}\".\"{tableName}\" ADD(\"{lastCheckColumn}\" NVARCHAR(4000) NULL)";

                SqlDialect.ExecuteSql(sql, ConnectionString);
            }
        }

        /// <summary>
        /// On SQL Server the column is nvarchar(max), while on HANA it holds at most 5000
        /// characters of serialised fiscal id verdicts.
        /// </summary>
        protected void AddCnpjDataCheckColumn(string tableName)
        {
            var cnpjDataCheckColumn = "CnpjDataCheck";
            var existsColumn = ExistsColumn(cnpjDataCheckColumn, tableName);
            
            if (existsColumn <= 0)
            {
                var sql = $@"ALTER TABLE [{_dataBaseName}]..[{tableName}] 
                                             ADD {cnpjDataCheckColumn} nvarchar(max) NULL;";
                if (ConnectionString.IsHana())
                    sql = $"ALTER TABLE \"{_dataBaseName}\".\"{tableName}\" ADD(\"{cnpjDataCheckColumn}\" NVARCHAR(5000) NULL)";

                SqlDialect.ExecuteSql(sql, ConnectionString);
            }
        }

        /// <summary>
        /// Refuses license data that does not match this environment. It then builds a row stamped
        /// with the logged user, the machine name and the database date, deletes the product's old
        /// rows and inserts the new one.
        /// </summary>
        public void AddLicense(LicenseInfo licenseInfo, string hashId = null, bool showAlert = true)
        {
            if (!IsSystemInfoSame(licenseInfo))
                throw new Exception("Os dados do sistema não correspondem com os encontrados no Ambiente onde esta sendo instalado o addon.");

            var license = CreateLicense();
            license.ProductName = licenseInfo.ProductName;
            license.UserName = AmbientDataCurrent.LoggedUser;
            license.DateAdd = GetServerDate();
            license.MachineName = Environment.MachineName;
            license.HashLicenseId = hashId;
            license.LicenceKey = LicenseInfoService.GetKey(licenseInfo);
            // Example: with a hash and 3 days left, LastCheckDate becomes now. A license that
            // expired yesterday gives -1 and stays unmarked, so ForaDoPeriodoDeChecagem treats it
            // as never checked.
            var daysOfExpiration = DaysOfExpiration(null, licenseInfo);
            if (!string.IsNullOrWhiteSpace(hashId) && daysOfExpiration >= 0)
                license.LastCheckDate = DateTime.Now;
            RemoveLastLicenses();
            license.Add(ConnectionString);
        }

        /// <summary>
        /// Registers this installation with the server, sending the environment data and any tax id
        /// or country given. The key and hash in the reply are stored through AddKey, which returns
        /// the stored info. tipo_sistema is sent exactly as given.
        /// </summary>
        public LicenseInfo OnlineRegister(string tipo_sistema, string cpf = null, string cnpj = null, string pais = null)
        {
            var requisicaoDoRegistroOnline = new RequisicaoDoRegistroOnline()
            {
                InstallId = AmbientDataCurrent.InstallNumber,
                HardwareKey = AmbientDataCurrent.HardwareKey,
                Codigo = AmbientDataCurrent.ProductName,
                SystemId = AmbientDataCurrent.SystemNumber,
                Banco = AmbientDataCurrent.DataBase,
                VersaoDoBanco = AmbientDataCurrent.DataBaseVersion,
                VersaoDoAddon = AmbientDataCurrent.AddOnVersion,
                VersaoDoSap = AmbientDataCurrent.SapVersion,
                TipoSistema = tipo_sistema,
                Cnpj = cnpj,
                Cpf = cpf,
                Pais = pais
            };

            var retornoDoRegistroOnline = _systemRepository.RegistroOnline(requisicaoDoRegistroOnline);
            var licInfo = AddKey(retornoDoRegistroOnline.Licenca, retornoDoRegistroOnline.HashLicenseId);
            return licInfo;
        }

        /// <summary>
        /// Reads Version from CINF in the company database named by the connection, which can
        /// differ from _dataBaseName. The integer is returned as a string.
        /// </summary>
        protected string GetSapVersion()
        {
            var connection = ConnectionString;
            if (connection.IsHana())
                return SqlDialect.ExecuteScalar<int>($"Select \"Version\" From \"{connection.DBName}\".\"CINF\"", connection).ToString();
            else
                return SqlDialect.ExecuteScalar<int>($"Select Version From [{connection.DBName}]..[CINF]", connection).ToString();
        }

        /// <summary>
        /// Creates the table with its base columns when it is missing, otherwise corrects its
        /// primary key. The three column migrations run in both cases, so a new table gets them
        /// too. Every license read and delete passes through here.
        /// </summary>
        protected void CreateTableIfNoExist(string tableName)
        {
            var connectionString = ConnectionString;
            var contains = 0;
            var ishana = connectionString.IsHana();
            if (ishana)
                contains = Convert.ToInt32(SqlDialect.ExecuteScalar<long>($"Select COUNT(TABLE_NAME) From Tables Where SCHEMA_NAME = '{_dataBaseName}' and TABLE_NAME = '{tableName}'", connectionString));
            else
                contains = SqlDialect.ExecuteScalar<int>($"Select COUNT(name) From [{_dataBaseName}].SYS.tables Where name = '{tableName}'", connectionString);
            if (contains <= 0)
            {
                if (ishana)
                    SqlDialect.ExecuteSql($@"CREATE COLUMN TABLE ""{_dataBaseName}"".""{tableName}"" (""Id"" int not null primary key generated by default as IDENTITY, ""DateAdd"" datetime NULL,""UserName"" nvarchar(50) NULL,""MachineName"" nvarchar(400) NULL,""LicenseKey"" nvarchar(4000) NULL,""ProductName"" nvarchar(4000) NULL )", connectionString);
                else
                    SqlDialect.ExecuteSql($@"CREATE TABLE [{_dataBaseName}]..[{tableName}](
	                        [Id] [int] IDENTITY(1,1) NOT NULL,
	                        [DateAdd] [datetime] NULL,
	                        [UserName] [nvarchar](50) NULL,
	                        [MachineName] [nvarchar](400) NULL,
	                        [LicenseKey] [nvarchar](4000) NULL,
	                        [ProductName] [nvarchar](4000) NULL 
                         CONSTRAINT [PK_{tableName}] PRIMARY KEY CLUSTERED 
                        (
	                        [Id] ASC
                        )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
                        ) ON [PRIMARY]", connectionString);
            }
            else
            {
                AlterPrimaryKeyIfWrong(tableName);
            }

            AddHashLicenseIdColumn(tableName);
            AddLastCheckColumn(tableName);
            AddCnpjDataCheckColumn(tableName);
        }

        /// <summary>
        /// SQL Server only: a primary key named PK_ plus the database name is dropped and recreated
        /// as PK_ plus the table name, on Id.
        /// </summary>
        protected void AlterPrimaryKeyIfWrong(string tableName)
        {
            if (!ConnectionString.IsHana())
            {
                var sql = $"SELECT COUNT(*) FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS WHERE CONSTRAINT_TYPE = 'PRIMARY KEY' AND TABLE_CATALOG = '{_dataBaseName}'  AND TABLE_NAME = '{tableName ?? ""}' AND CONSTRAINT_NAME = 'PK_{_dataBaseName}'";
                var count = SqlDialect.ExecuteScalar<int>(sql, ConnectionString);
                if (count > 0)
                {
                    sql = $@"ALTER TABLE [{_dataBaseName}]..[{tableName ?? ""}] DROP CONSTRAINT [PK_{_dataBaseName}]; ALTER TABLE [{_dataBaseName}]..[{tableName ?? ""}] ADD CONSTRAINT [PK_{tableName ?? ""}] PRIMARY KEY CLUSTERED ( [Id] ASC ) WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
                    SqlDialect.ExecuteSql(sql, ConnectionString);
                }
            }
        }

        /// <summary>
        /// Queries the SLD license service at SLDLink plus "/license/" and fills only the values
        /// that are blank. The install number is fetched before the system number, because the
        /// system-number request sends it. Each failure is wrapped with the link in
        /// ErroSLDServerException.
        /// </summary>
        protected virtual void PreencherIdentificadoresDoSAPSeVazios(DadosDoAmbiente dadosDoAmbiente)
        {
            if (string.IsNullOrWhiteSpace(dadosDoAmbiente.SLDLink))
                throw new ErroSLDServerVazioException();

            var licenseHelper = new LicenseHelper(dadosDoAmbiente.SLDLink + "/license/");

            if (string.IsNullOrWhiteSpace(dadosDoAmbiente.HardwareKey))
            {
                try
                {
                    var getHardwareKeyResult = licenseHelper.GetHardwareKey();
                    dadosDoAmbiente.HardwareKey = getHardwareKeyResult.pHK;
                }
                catch (Exception ex)
                {
                    throw new ErroSLDServerException(dadosDoAmbiente.SLDLink, ex);
                }
            }

            if (string.IsNullOrWhiteSpace(dadosDoAmbiente.InstallNumber))
            {
                try
                {
                    var getInstallationNumberListResult = licenseHelper.GetInstallationNumberList();
                    dadosDoAmbiente.InstallNumber = getInstallationNumberListResult.pInstNum;
                }
                catch (Exception ex)
                {
                    throw new ErroSLDServerException(dadosDoAmbiente.SLDLink, ex);
                }
            }

            if (string.IsNullOrWhiteSpace(dadosDoAmbiente.SystemNumber))
            {
                var getSystemNumberParam = new GetSystemNumberParam()
                {
                    sInstallNo = dadosDoAmbiente.InstallNumber
                };

                try
                {
                    var getSystemNumberResult = licenseHelper.GetSystemNumber(getSystemNumberParam);
                    dadosDoAmbiente.SystemNumber = getSystemNumberResult.pSysNum;
                }
                catch (Exception ex)
                {
                    throw new ErroSLDServerException(dadosDoAmbiente.SLDLink, ex);
                }
            }
        }

        /// <summary>
        /// Reads every migrated column, so it relies on CreateTableIfNoExist having run. DateAdd is
        /// cast directly and must not be NULL; AddLicense always fills it.
        /// </summary>
        static License DataReaderToLicense(System.Data.IDataReader reader)
        {
            return new License
            {
                Id = Convert.ToInt32(reader["Id"]),
                DateAdd = (DateTime)reader["DateAdd"],
                UserName = reader["UserName"] as string,
                MachineName = reader["MachineName"] as string,
                LicenceKey = reader["LicenseKey"] as string,
                ProductName = reader["ProductName"] as string,
                HashLicenseId = reader["HashLicenseId"] as string,
                LastCheck = reader["LastCheck"] as string,
                CnpjDataCheck = reader["CnpjDataCheck"] as string
            };
        }

        /// <summary>
        /// Removes ".[DBO]" (uppercase only) and turns every bracket into a double quote:
        /// [db].[DBO].[T] becomes "db"."T".
        /// </summary>
        private string ReplaceForHana(string sql)
        {
            return Regex.Replace(Regex.Replace(sql, @"\.\[DBO\]", ""), @"\[|\]", "\"");
        }

        /// <summary>
        /// The log sits in the temp folder, named by day, month, year and a 12-hour "hh" hour, so
        /// 02:00 and 14:00 share the same file.
        /// </summary>
        protected static string LogFileName()
        {
            var now = DateTime.Now;
            var dateSuffix = now.ToString("dd_MM_yyyy_hh");
            var path = Path.GetTempPath();
            return Path.Combine(path, "lic_error_log_" + dateSuffix + ".exp");
        }

        protected static void RemoveLogFile(string archiveName = null)
        {
            archiveName = archiveName ?? LogFileName();
            if (!string.IsNullOrEmpty(archiveName))
            {
                if (File.Exists(archiveName))
                {
                    File.Delete(archiveName);
                }
            }
        }

        /// <summary>
        /// Deletes the current hour's file before writing, so it holds only the latest exception.
        /// </summary>
        protected static void WriteErrorLog(Exception exception)
        {
            var fileName = LogFileName();
            if (!string.IsNullOrEmpty(fileName))
            {
                RemoveLogFile(fileName);
                File.WriteAllText(fileName, exception.ToString());
            }
        }

        /// <summary>
        /// Sets the flag and releases both repositories and the system data service. The flag is
        /// not checked first, so a second call releases them again.
        /// </summary>
        public void Dispose()
        {
            this._isDisposed = true;
            _licenseRepository.Dispose();
            _systemRepository.Dispose();
            _dadosDoSistemaService.Dispose();
        }
    }
}
