/*
 * Releases a maintenance record, uploads a receipt file and reads or adds plant components, each
 * for one tenant. The tenant comes from the "tenant" claim of the token query parameter, and a
 * string switch on it picks the tenant's database context or transfer protocol. A tenant with no
 * matching case skips the work of its switch but still reaches the success reply. Uploads read
 * their server settings from the shared _confLette field, which readConf fills before the switch.
 * Adding a component first numbers the new row in fillCompoImpiaByInput, then copies it into the
 * reply shape with fillCompoImpiaOUTByInput.
 */
using Renci.SshNet;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

using DalnoVia.Models;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Finds the Prese record matching plant, internal code and date through
        /// checkManutenzioneDaRilasciare and deletes it from the tenant's context. It then reloads
        /// the maintenance through getManutenzioneByChiave2, passing the removed record and the
        /// token, and returns it with 200. No match gives 400 with the lookup keys in err_detail;
        /// any exception inside the try gives 500.
        /// </summary>
        [HttpPost]
        [Route("manutenzioni/rilascia")]
        public async Task<ActionResult<Manprog_out>> rilasciaMan([FromBody]Input model, string token)
        {
            // These claim reads sit outside the try, so an exception from getClaimValueByToken is
            // not turned into the 500 reply built by the catch block below.
            string ten = getClaimValueByToken(token, "tenant");
            string tecnico = getClaimValueByToken(token, "tccodice");
            // m and output start as empty objects, so the 400 and 500 branches can fill output
            // fields without a null check.
            Manprog m = new Manprog();
            Manprog_out output = new Manprog_out();
            Prese pre;
            try
            {
                // The assignment inside the condition keeps the found record in pre for both the
                // delete and the reload below; null means no record matched the three keys for
                // this tenant.
                if ((pre = await checkManutenzioneDaRilasciare(ten, model.pimpianto, model.picodint, model.pidatman)) != null)
                {
                    // Every case follows one pattern: begin a transaction, Remove,
                    // SaveChangesAsync, Commit. If saving throws, Commit is skipped, the
                    // undisposed transaction rolls back when the using ends, and the catch returns
                    // 500. Case labels and field names differ (LABSE uses _Sicilia_prese, GITSR
                    // _Telvelio_prese, DEMO _LW_prese, A0001 _Sys_prese), so match by label when
                    // adding a tenant.
                    switch (ten)
                    {
                        case "LORMEDEX":
                            using (var transact = _Lormedex_prese.Database.BeginTransaction())
                            {
                                _Lormedex_prese.Prese.Remove(pre);
                                await _Lormedex_prese.SaveChangesAsync();
                                transact.Commit();
                            }
                            break;
                        case "CALVEBEX":
                            using (var transact = _Calvebex_prese.Database.BeginTransaction())
                            {
                                _Calvebex_prese.Prese.Remove(pre);
                                await _Calvebex_prese.SaveChangesAsync();
                                transact.Commit();
                            }
                            break;
                        case "VELRIDOR":
                            using (var transact = _Velridor_prese.Database.BeginTransaction())
                            {
                                _Velridor_prese.Prese.Remove(pre);
                                await _Velridor_prese.SaveChangesAsync();
                                transact.Commit();
                            }
                            break;
                        case "LABSE":
                            using (var transact = _Sicilia_prese.Database.BeginTransaction())
                            {
                                _Sicilia_prese.Prese.Remove(pre);
                                await _Sicilia_prese.SaveChangesAsync();
                                transact.Commit();
                            }
                            break;
                        case "DISCO":
                            using (var transact = _Disco_prese.Database.BeginTransaction())
                            {
                                _Disco_prese.Prese.Remove(pre);
                                await _Disco_prese.SaveChangesAsync();
                                transact.Commit();
                            }
                            break;
                        case "GITSR":
                            using (var transact = _Telvelio_prese.Database.BeginTransaction())
                            {
                                _Telvelio_prese.Prese.Remove(pre);
                                await _Telvelio_prese.SaveChangesAsync();
                                transact.Commit();
                            }
                            break;
                        case "QUANEVO":
                            using (var transact = _Quanevo_prese.Database.BeginTransaction())
                            {
                                _Quanevo_prese.Prese.Remove(pre);
                                await _Quanevo_prese.SaveChangesAsync();
                                transact.Commit();
                            }
                            break;
                        case "OBVOVIK2":
                            using (var transact = _Obvovik_prese.Database.BeginTransaction())
                            {
                                _Obvovik_prese.Prese.Remove(pre);
                                await _Obvovik_prese.SaveChangesAsync();
                                transact.Commit();
                            }
                            break;
                        case "DORLELIO00":
                            using (var transact = _DORLELIO_prese.Database.BeginTransaction())
                            {
                                _DORLELIO_prese.Prese.Remove(pre);
                                await _DORLELIO_prese.SaveChangesAsync();
                                transact.Commit();
                            }
                            break;
                        case "DEMO":
                            using (var transact = _LW_prese.Database.BeginTransaction())
                            {
                                _LW_prese.Prese.Remove(pre);
                                await _LW_prese.SaveChangesAsync();
                                transact.Commit();
                            }
                            break;
                        case "BELRITRO":
                            using (var transact = _Belritro_prese.Database.BeginTransaction())
                            {
                                _Belritro_prese.Prese.Remove(pre);
                                await _Belritro_prese.SaveChangesAsync();
                                transact.Commit();
                            }
                            break;
                        case "A0001":
                            using (var transact = _Sys_prese.Database.BeginTransaction())
                            {
                                _Sys_prese.Prese.Remove(pre);
                                await _Sys_prese.SaveChangesAsync();
                                transact.Commit();
                            }
                            break;
                    }

                    // The reload runs after the commit, so it sees the maintenance once its Prese
                    // row is gone. A tenant without a case above reaches this point with nothing
                    // deleted.
                    m = await getManutenzioneByChiave2(pre, token);
                    output = fillManprogOut(m, ten);
                    // err_status_code repeats the HTTP status as text ("200", "400", "500") in
                    // every branch of this method.
                    output.err_status_code = "200";
                    return StatusCode(200, output);
                }
                else
                {
                    // The detail puts each key on its own line, for example "pimpianto: P01", then
                    // "picodint: 7", so the caller can see which combination was not found.
                    // pidatman is written with ToString and so follows the server's current
                    // culture.
                    output.err_title = "Impossibile rilasciare la manutenzione. Manutenzione non trovata";
                    StringBuilder app = new StringBuilder();
                    app.AppendLine("pimpianto: " + model.pimpianto);
                    app.AppendLine("picodint: " + model.picodint);
                    app.AppendLine("pidatman: " + model.pidatman.ToString());
                    app.AppendLine("tenant: " + ten);
                    output.err_detail = app.ToString();
                    app.Clear();
                    output.err_status_code = "400";
                    return StatusCode(400, output);
                }
            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred for the detail because EF Core wraps
                // database errors in DbUpdateException, whose own message is generic. With no
                // inner exception, title and detail hold the same text.
                string innerex = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                output.err_title = ex.Message;
                output.err_detail = innerex;
                output.err_status_code = "500";
                return StatusCode(500, output);
            }
        }

        /// <summary>
        /// Uploads the whole form file to a complete FTP URL in which the caller has already joined
        /// server, directory and target name, using the given user and password. Closing the
        /// request stream completes the transfer, and an error surfaces as an exception to the
        /// caller.
        /// </summary>
        private static void FtpSend(string url, string ftp_usr, string ftp_pwd, IFormFile files)
        {
            //Create FTP Request.
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
            request.Credentials = new NetworkCredential(ftp_usr, ftp_pwd);
            request.Method = WebRequestMethods.Ftp.UploadFile;

            using (Stream ftpStream = request.GetRequestStream())
            {
                // CopyTo copies the uploaded content into the FTP request stream; disposing that
                // stream at the end of the using ends the upload.
                files.CopyTo(ftpStream);
            }
        }
        /// <summary>
        /// Probes whether a file exists by asking the server for its size. The result is "OK"
        /// unless the server replies ActionNotTakenFileUnavailable (550), which gives "KO". Any
        /// other WebException status also leaves "OK", and exceptions of other types propagate to
        /// the caller.
        /// </summary>
        private static string CheckFtp(string url, string ftp_usr, string ftp_pwd)
        {
            string esito = "OK";

            //Create FTP Request.
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(url);
            request.Credentials = new NetworkCredential(ftp_usr, ftp_pwd);
            request.Method = WebRequestMethods.Ftp.GetFileSize;

            // Getting the response without an exception is the proof the file exists; the response
            // is only disposed.
            try
            {
                using FtpWebResponse response = (FtpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                using FtpWebResponse response = (FtpWebResponse)ex.Response;
                if (response.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                {
                    esito = "KO";
                }
            }
            
            return esito;
        }
        /// <summary>
        /// Connects with password authentication through a ConnectionInfo built from url. The bytes
        /// sent come from File.OpenRead on the path held in files.FileName on this machine's disk,
        /// not from the uploaded form content. The remote name is that same string, and the true
        /// argument lets an existing remote file be overwritten.
        /// </summary>
        private static void SFtpSend(string url, string ftp_usr, string ftp_pwd, IFormFile files)
        {
            Renci.SshNet.ConnectionInfo conn = new Renci.SshNet.ConnectionInfo(url,"sftp", new PasswordAuthenticationMethod(ftp_usr, ftp_pwd));
            using (var sftp = new SftpClient(conn))
            {

                sftp.Connect();
                
                using (var fileStream = System.IO.File.OpenRead(files.FileName))
                {
                    sftp.UploadFile(fileStream, files.FileName, true);
                }
                sftp.Disconnect();
            }            
        }
        /// <summary>
        /// Funzione che effettua l'upload del file tramite protocollo SFTP
        /// </summary>
        /// <param name="files">File da uploadare</param>
        /// <param name="ip">IP richiesto per la connessione sFTP al server di destinazione</param>
        /// <param name="usr">Username richiesto per la connessione sFTP al server di destinazione</param>
        /// <param name="pwd">Password richiesta per la connessione sFTP al server di destinazione</param>
        /// <param name="sftp_port">Porta richiesta per la connessione sFTP al server di destinazione</param>
        /// <param name="filename">Nome da passare al file sul server di destinazione</param>
        public static void FileUploadSFTP(IFormFile files, string ip, string usr, string pwd,
            int? sftp_port, string filename)
        {
            using Stream fileStream = files.OpenReadStream();

            // sftp_port.Value throws InvalidOperationException on null. The upload action always
            // passes a value, 0 when the configuration has no port.
            using (SftpClient client = new SftpClient(ip, sftp_port.Value, usr, pwd))
            {

                // Connect must come before UploadFile; disposing the client at the end of the
                // using closes the session.
                client.Connect();

                // A new stream from the form file is opened for the transfer, and filename is used
                // as the remote path.
                using (Stream fileToUpload = files.OpenReadStream())
                    client.UploadFile(fileToUpload, filename);
            }
        }

        // METODO PER UPLOADARE IL BUONO
        [HttpPost]
        [Route("file/upload")]
        public async Task<IActionResult> OnPostUpload2Async(IFormFile files, string token, string nomefile)
        {
            // Receives a receipt file, loads the tenant's transfer settings into _confLette, then
            // sends the file by FTP or SFTP or stores it in a receipt table, and answers {count =
            // 1, size}. For "VIRTU" the company comes from the second claim "tenant2", which
            // drives both readConf and the stored azienda. readConf runs before the try, so its
            // failures are not caught here.
            string ten = getClaimValueByToken(token, "tenant");
            string nomefile2 = string.Empty;
            string ten2 = string.Empty;
            // Format placeholders: {0} is the tenant, {1} the file name, {2} the current time.
            Console.WriteLine(string.Format("*********** {2} INIZIO Chiamata al metodo upload: tenant:{0} file: {1} ", ten, nomefile, DateTime.Now.ToString()));
            if (ten.Equals("VIRTU"))
            {
                ten2 = getClaimValueByToken(token, "tenant2");
                // _confLette is a controller field, overwritten on every call before the switch
                // below reads it.
                _confLette = await readConf(ten2);
            } 
            else { _confLette = await readConf(ten); }
            

            try
            {
                // The reported size is the upload's length in bytes, read before any copy of the
                // content.
                long size = files.Length;
                if (string.IsNullOrEmpty(nomefile))
                {
                    // With no name supplied, the uploaded part's own file name is used without any
                    // path, also as the receipt's serial below.
                    nomefile2 = Path.GetFileName(files.FileName);
                    nomefile = nomefile2;
                }
                else
                {
                    // Backslashes become slashes first, so Path.GetFileName strips Windows-style
                    // folders on any OS: "docs\\sub\\B123.pdf" gives "B123.pdf". nomefile itself
                    // keeps the full supplied value.
                    nomefile2 = Path.GetFileName(nomefile.Replace('\\', '/'));
                }

                string url = string.Empty;
                string usr = string.Empty;
                string pwd = string.Empty;
                string ip = string.Empty;
                // port starts at 0 and stays 0 when ftp_port is unset, so FileUploadSFTP never
                // gets null.
                int? port = 0;
                string esito;

                switch (ten)
                {
                    case "LORMEDEX":
                        url = _confLette.ftp_url + nomefile2;
                        usr = _confLette.ftp_usr != null ? _confLette.ftp_usr : string.Empty;
                        pwd = _confLette.ftp_pwd != null ? _confLette.ftp_pwd : string.Empty;
                        FtpSend(url, usr, pwd, files);
                        break;
                    case "GITSR":
                        url = _confLette.ftp_url + nomefile2;
                        usr = _confLette.ftp_usr != null ? _confLette.ftp_usr : string.Empty;
                        pwd = _confLette.ftp_pwd != null ? _confLette.ftp_pwd : string.Empty;
                        FtpSend(url, usr, pwd, files);
                        break;
                    case "QUANEVO":
                        url = _confLette.ftp_url + nomefile2;
                        usr = _confLette.ftp_usr != null ? _confLette.ftp_usr : string.Empty;
                        pwd = _confLette.ftp_pwd != null ? _confLette.ftp_pwd : string.Empty;
                        FtpSend(url, usr, pwd, files);
                        break;
                    case "CALVEBEX":
                        // SFTP tenants read ftp_url as a bare host name rather than a URL, and
                        // take the port from configuration.
                        ip = _confLette.ftp_url != null ? _confLette.ftp_url : string.Empty;
                        usr = _confLette.ftp_usr != null ? _confLette.ftp_usr : string.Empty;
                        pwd = _confLette.ftp_pwd != null ? _confLette.ftp_pwd : string.Empty;
                        port = _confLette.ftp_port.HasValue ? _confLette.ftp_port : 0;
                        FileUploadSFTP(files, ip, usr, pwd, port, nomefile2);
                        break;
                    case "VELRIDOR":
                        ip = _confLette.ftp_url != null ? _confLette.ftp_url : string.Empty;
                        usr = _confLette.ftp_usr != null ? _confLette.ftp_usr : string.Empty;
                        pwd = _confLette.ftp_pwd != null ? _confLette.ftp_pwd : string.Empty;
                        port = _confLette.ftp_port.HasValue ? _confLette.ftp_port : 0;
                        FileUploadSFTP(files, ip, usr, pwd, port, nomefile2);
                        break;
                    case "LABSE":
                        url = _confLette.ftp_url + nomefile2;
                        usr = _confLette.ftp_usr != null ? _confLette.ftp_usr : string.Empty;
                        pwd = _confLette.ftp_pwd != null ? _confLette.ftp_pwd : string.Empty;
                        FtpSend(url, usr, pwd, files);
                        break;
                    case "DISCO":
                        usr = _confLette.ftp_usr != null ? _confLette.ftp_usr : string.Empty;
                        pwd = _confLette.ftp_pwd != null ? _confLette.ftp_pwd : string.Empty;
                        port = _confLette.ftp_port.HasValue ? _confLette.ftp_port : 0;
                        url = $"{_confLette.ftp_url}:{port}/{nomefile2}";
                        FtpSend(url, usr, pwd, files);
                        break;
                    case "OBVOVIK2":
                        url = _confLette.ftp_url + nomefile2;
                        usr = _confLette.ftp_usr != null ? _confLette.ftp_usr : string.Empty;
                        pwd = _confLette.ftp_pwd != null ? _confLette.ftp_pwd : string.Empty;
                        FtpSend(url, usr, pwd, files);
                        break;
                    case "DORLELIO00":
                        url = _confLette.ftp_url + nomefile2;
                        usr = _confLette.ftp_usr != null ? _confLette.ftp_usr : string.Empty;
                        pwd = _confLette.ftp_pwd != null ? _confLette.ftp_pwd : string.Empty;
                        FtpSend(url, usr, pwd, files);
                        // DORLELIO00 confirms the deposit by asking the server for the file's size
                        // right after the upload. Only an "action not taken, file unavailable"
                        // reply (550) counts as KO; any other outcome leaves "OK".
                        esito = CheckFtp(url, usr, pwd);
                        if (esito.Equals("KO"))
                        {
                            // The message carries the full URL, and the catch below returns it in
                            // the 500 body.
                            throw new Exception("Buono non depositato !!"+url);
                        }
                        break;
                    // VIRTU keeps the receipt in its own table through _VT_Buoni instead of
                    // sending it to a server, under the company taken from tenant2.
                    case "VIRTU":                        
                        Buoni b = new Buoni();
                        b.azienda = ten2;
                        // ser_buono keeps at most the first 8 characters of nomefile, which is
                        // either the full supplied name or the bare upload name: "B1234567.pdf"
                        // becomes "B1234567". The shortened value also shows in the closing log
                        // line.
                        if (nomefile.Length > 8)
                        {
                            nomefile = nomefile.Substring(0, 8);
                        }
                        b.ser_buono = nomefile;
                        b.dt_ins = DateTime.Now;
                        // The whole file is buffered in memory. VIRTU stores the raw bytes, while
                        // DEMO and A0001 store Base64 text, which is about a third larger (3 bytes
                        // become 4 characters).
                        using (var mStream = new MemoryStream())
                        {
                            files.CopyTo(mStream);
                            byte[] fileBytes = mStream.ToArray();
                            b.immagine = fileBytes;
                        }
                        using (var transact = _VT_Buoni.Database.BeginTransaction())
                        {
                            await _VT_Buoni.buoni.AddAsync(b);
                            await _VT_Buoni.SaveChangesAsync();
                            transact.Commit();
                        }
                        break;
                    // DEMO and A0001 use BuoniLW, with azienda set to the token's own tenant, and
                    // each writes to its own context.
                    case "DEMO":                        
                        BuoniLW b3 = new BuoniLW();
                        b3.azienda = ten;
                        if (nomefile.Length > 8)
                        {
                            nomefile = nomefile.Substring(0, 8);
                        }
                        b3.ser_buono = nomefile;
                        b3.dt_ins = DateTime.Now;
                        using (var mStream = new MemoryStream())
                        {
                            files.CopyTo(mStream);
                            byte[] fileBytes = mStream.ToArray();
                            string base64String = Convert.ToBase64String(fileBytes);
                            b3.immagine = base64String;
                        }
                        using (var transact = _LW_Buoni.Database.BeginTransaction())
                        {
                            await _LW_Buoni.buoni.AddAsync(b3);
                            await _LW_Buoni.SaveChangesAsync();
                            transact.Commit();
                        }                        
                        break;
                    case "BELRITRO":
                        url = _confLette.ftp_url + nomefile2;
                        usr = _confLette.ftp_usr != null ? _confLette.ftp_usr : string.Empty;
                        pwd = _confLette.ftp_pwd != null ? _confLette.ftp_pwd : string.Empty;
                        FtpSend(url, usr, pwd, files);
                        break;
                    case "A0001":
                        BuoniLW s3 = new BuoniLW();
                        s3.azienda = ten;
                        if (nomefile.Length > 8)
                        {
                            nomefile = nomefile.Substring(0, 8);
                        }
                        s3.ser_buono = nomefile;
                        s3.dt_ins = DateTime.Now;
                        using (var mStream = new MemoryStream())
                        {
                            files.CopyTo(mStream);
                            byte[] fileBytes = mStream.ToArray();
                            string base64String = Convert.ToBase64String(fileBytes);
                            s3.immagine = base64String;
                        }
                        using (var transact = _Sys_Buoni.Database.BeginTransaction())
                        {
                            await _Sys_Buoni.buoni.AddAsync(s3);
                            await _Sys_Buoni.SaveChangesAsync();
                            transact.Commit();
                        }
                        break;
                }
                Console.WriteLine(string.Format("*********** {2} FINE Chiamata al metodo upload: tenant:{0} file: {1} ", ten, nomefile, DateTime.Now.ToString()));
                // A tenant without a case reaches this reply too, with nothing sent or stored.
                return Ok(new { count = 1, size });
            }
            catch (Exception ex)
            {
                // The outer and inner messages go on separate lines, are written to the console
                // log, and are returned as a plain-text 500 body prefixed with "Error: ".
                StringBuilder sblog = new StringBuilder();
                string messaggioDaLoggare = string.Empty;
                if (ex.Message != null) { sblog.AppendLine(ex.Message); }
                if (ex.InnerException != null) { sblog.AppendLine(ex.InnerException.Message); }
                messaggioDaLoggare = sblog.ToString();
                Console.WriteLine(string.Format("*********** {2} ERRORE  metodo upload: tenant:{0} file: {1} ==> {3}", ten, nomefile, DateTime.Now.ToString(), messaggioDaLoggare));
                return StatusCode(500, "Error: " + messaggioDaLoggare);
            }
        }

        /// <summary>
        /// Builds the new table row for a component and gives it the next row number for its plant.
        /// All existing rows of cocodimp are read in descending cprownum order, and the first one's
        /// number plus one is used; a plant with no rows gets 1. For example, rows 1, 2 and 5 give
        /// 6.
        /// </summary>
        private async Task<Compo_Impia_Table> fillCompoImpiaByInput(Compo_Impia i, string token)
        {
            Compo_Impia_Table ret = new Compo_Impia_Table();
            string ten = getClaimValueByToken(token, "tenant");
            string codice = getClaimValueByToken(token, "tccodice");

            // _compoTable is a shared field, replaced on every call; it must point at the right
            // tenant before the query below.
            _compoTable = getComponentiTableByTenant(ten);

            List<Compo_Impia_Table> righe = await _compoTable.Where(t => t.cocodimp == i.cocodimp).OrderByDescending(t => t.cprownum).ToListAsync();
            int? newRow = 0;
            // ToListAsync never returns null, so the count check is what handles a plant with no
            // rows yet.
            if (righe != null && righe.Count() > 0)
            {
                newRow = righe.First().cprownum;
            }
            // With int?, a null cprownum on the top row stays null after adding 1, so the new row
            // would get a null number.
            newRow = newRow + 1;

            ret.cocodimp = i.cocodimp;
            ret.cprownum = newRow;
            ret.cocodart = i.cocodart;
            ret.coqtaart = i.coqtaart;
            ret.co__note = i.co__note;
            ret.pilotto = i.lotto;
            ret.pimatric = i.matricola;
            // cocodazi comes from the token's tenant, not from the input. Input lotto and
            // matricola are stored as pilotto and pimatric.
            ret.cocodazi = ten;



            return ret;
        }

        /// <summary>
        /// Copies a table row into the reply shape, renaming pilotto and pimatric back to lotto and
        /// matricola. The err_ fields are left for the caller to fill.
        /// </summary>
        private Compo_Impia_out fillCompoImpiaOUTByInput(Compo_Impia_Table i)
        {
            Compo_Impia_out ret = new Compo_Impia_out();

            ret.cocodimp = i.cocodimp;
            ret.cprownum = i.cprownum;
            ret.cocodart = i.cocodart;
            ret.coqtaart = i.coqtaart;
            ret.co__note = i.co__note;
            ret.lotto = i.pilotto;
            ret.matricola = i.pimatric;
            ret.cocodazi = i.cocodazi;

            return ret;
        }


        /// <summary>
        /// Lists a plant's components from the tenant's Compo_Impia set and returns an empty list
        /// when there are none. The token is read inside the try here, so any failure, including a
        /// bad token, returns 500 with the exception message.
        /// </summary>
        [HttpGet("componenti_impianto")]
        public async Task<ActionResult<IEnumerable<Compo_Impia>>> componenti_impianto(string? token, string codimp)
        {

            try
            {
                string ten = getClaimValueByToken(token, "tenant");

                _compo = getComponentiByTenant(ten);

                List<Compo_Impia> q = await _compo.Where(t => t.cocodimp == codimp).ToListAsync();
                return StatusCode(200, q);
            }
            catch (Exception ex)
            {
                return StatusCode(500, ex.Message);
            }

        }

        /// <summary>
        /// Inserts a new component row into the tenant's component table and returns its copy. The
        /// row and its copy are built before the try, so errors while reading the token or
        /// numbering the row are not caught by this method. Only the six tenants listed below write
        /// anything; any other tenant still gets 200 with the computed row.
        /// </summary>
        [HttpPost]
        [Route("componenti_impianto/add")]
        public async Task<ActionResult<Compo_Impia_out>> addcomponente([FromBody] Compo_Impia model, string token)
        {
            string ten = getClaimValueByToken(token, "tenant");

            Compo_Impia_Table createObj = await fillCompoImpiaByInput(model, token);
            // The reply is copied from the row before the insert, so it shows exactly the values
            // sent to the database.
            Compo_Impia_out co_out = fillCompoImpiaOUTByInput(createObj);

            try
            {
                switch (ten)
                {
                    case "LABSE":
                        using (var transact = _Sicilia_compTable.Database.BeginTransaction())
                        {
                            await _Sicilia_compTable.Componen.AddAsync(createObj);
                            await _Sicilia_compTable.SaveChangesAsync();
                            transact.Commit();
                        }
                        break;
                    case "OBVOVIK2":
                        using (var transact = _Obvovik_compTable.Database.BeginTransaction())
                        {
                            await _Obvovik_compTable.Componen.AddAsync(createObj);
                            await _Obvovik_compTable.SaveChangesAsync();
                            transact.Commit();
                        }
                        break;
                    case "DORLELIO00":
                        using (var transact = _DORLELIO_compTable.Database.BeginTransaction())
                        {
                            await _DORLELIO_compTable.Componen.AddAsync(createObj);
                            await _DORLELIO_compTable.SaveChangesAsync();
                            transact.Commit();
                        }
                        break;
                    case "DEMO":
                        using (var transact = _LW_compTable.Database.BeginTransaction())
                        {
                            await _LW_compTable.Componen.AddAsync(createObj);
                            await _LW_compTable.SaveChangesAsync();
                            transact.Commit();
                        }
                        break;
                    case "BELRITRO":
                        using (var transact = _Belritro_compTable.Database.BeginTransaction())
                        {
                            await _Belritro_compTable.Componen.AddAsync(createObj);
                            await _Belritro_compTable.SaveChangesAsync();
                            transact.Commit();
                        }
                        break;
                    case "A0001":
                        using (var transact = _Sys_compTable.Database.BeginTransaction())
                        {
                            await _Sys_compTable.Componen.AddAsync(createObj);
                            await _Sys_compTable.SaveChangesAsync();
                            transact.Commit();
                        }
                        break;
                }
                // Reached after a committed insert, or straight away for a tenant without a case.
                co_out.err_status_code = "200";
                return StatusCode(200, co_out);
            }
            catch (Exception ex)
            {
                // The same rule as in rilasciaMan applies: the inner message, when there is one,
                // goes into err_detail.
                string innerex = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                co_out.err_title = ex.Message;
                co_out.err_detail = innerex;
                co_out.err_status_code = "500";
                return StatusCode(500, co_out);
            }
        }

    }
}
