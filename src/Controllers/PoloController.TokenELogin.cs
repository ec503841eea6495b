/*
 * Handles device-token registration, push messaging and technician login for the controller.
 * addToken keeps one device-token row per technician and tenant, read from the caller's token.
 * loginTechnical checks credentials and issues a signed JWT whose tenant, tenant2 and tccodice
 * claims are later read back by methods such as addToken and fillRappNewByInput. It also returns
 * the tenant configuration and a company list. The "VIRTU" tenant is routed to shared VT sets and
 * uses the technician's own company code (tenant2) where other tenants use the tenant name itself.
 */
using DalnoVia.Models;
using DalnoVia.Models.VT_dbcontext;
using FirebaseAdmin;
using FirebaseAdmin.Messaging;
using Google.Apis.Auth.OAuth2;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.IdentityModel.Tokens;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Registers a push device token for the caller identified by the JWT in token. Rows for
        /// the same device are looked up first, and any that belong to another technician or tenant
        /// are deleted. A new row is inserted only when no matching row remains. Example: a device
        /// used by technician A of tenant X and then by B of X ends with A's row removed and one
        /// row for B.
        /// </summary>
        [HttpPost]
        [Route("token/add")]
        public async Task<ActionResult<Token_out>> addToken(string tokenDevice, string token)
        {
            Token_out t = new Token_out();
            bool da_inserire = false;
            try
            {
                // An empty list means the device is unknown when the token set is not available,
                // which sends control into the insert branch.
                List<Token> m  = new List<Token>();
                if (_tokens != null && _tokens.tok != null)
                {
                    m = await _tokens.tok.Where(c => c.token.Equals(tokenDevice)).ToListAsync();
                }

                // Built from both inputs up front, but saved only when da_inserire ends up true.
                Token inp = fillTokenByInput(tokenDevice, token);
                if (m.Count == 0)
                {
                    da_inserire = true;
                }
                else
                {
                    // Tenant and technician code come from the same claim names that
                    // loginTechnical writes ("tenant" and "tccodice").
                    string ten = getClaimValueByToken(token, "tenant");
                    string tecnico = getClaimValueByToken(token, "tccodice");
                    bool token_corretto_presente = false;
                    foreach (var tt in m)
                    {
                        // A row matches only when both usr and tenant equal the caller's values. A
                        // null usr or tenant counts as a mismatch, so that row is deleted.
                        if (tt.usr != null && tt.usr.Equals(tecnico) && tt.tenant != null && tt.tenant.Equals(ten))
                        {
                            token_corretto_presente = true;
                        }
                        else
                        {
                            // Each stale row is re-read by Id and deleted in its own transaction,
                            // so deletions already committed stay in place even if a later step
                            // fails.
                            using (var transaction = _tokens.Database.BeginTransaction())
                            {
                                Token to_delete = _tokens.tok.Where(p => p.Id == tt.Id).FirstOrDefault();
                                _tokens.Entry(to_delete).State = EntityState.Deleted;
                                await _tokens.SaveChangesAsync();
                                transaction.Commit();
                            }
                        }
                    }
                    // Several matching rows for the same device are all kept. Only the absence of
                    // any matching row leads to an insert.
                    if (!token_corretto_presente)
                    {
                        da_inserire = true;
                    }
                }
                if (da_inserire)
                {
                    using (var transaction = _tokens.Database.BeginTransaction())
                    {
                        await _tokens.tok.AddAsync(inp);
                        await _tokens.SaveChangesAsync();
                        transaction.Commit();
                    }
                    // err_status_code is set only when a row was inserted. When the correct row
                    // already existed, the reply is still HTTP 200, with the code left at
                    // Token_out's default.
                    t.err_status_code = "200";
                }
                return StatusCode(200, t);
            }
            catch (Exception ex)
            {
                // The inner exception's message, when there is one, goes into err_detail, and the
                // outer message goes into err_title.
                string errore = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                t.err_title = ex.Message;
                t.err_detail = errore;
                t.err_status_code = "500";
                return StatusCode(500, t);
            }
        }

        /// <summary>
        /// Sends a data-only Firebase Cloud Messaging message to the registration token
        /// tokenDevice, carrying the fixed "myData" entry.
        /// </summary>
        [HttpPost]
        [Route("token/sendMessage")]
        public async Task<ActionResult<Token_out>> sendMessage(string tokenDevice, string _title, string _body)
        {
            Token_out t = new Token_out();
            try
            {
                // The Firebase app is created on the first call from a credential file resolved
                // against the working directory. Later calls reuse it through
                // FirebaseApp.DefaultInstance.
                if (FirebaseApp.DefaultInstance == null)
                {
                    FirebaseApp.Create(new AppOptions()
                    {
                        Credential = GoogleCredential.FromFile("private_key.json"),
                    });
                }
                var registrationToken = tokenDevice;

                var message = new FirebaseAdmin.Messaging.Message()
                {
                    Data = new Dictionary<string, string>()
         {
             { "myData", "123457777" },
         },
                    Token = registrationToken,
                };

                // SendAsync yields the message ID assigned by FCM, which is returned in
                // t.response. Waiting through .Result wraps failures in an AggregateException, so
                // the catch below finds the FCM error in InnerException.
                string response = FirebaseMessaging.DefaultInstance.SendAsync(message).Result;
                t.response = response;
                return StatusCode(200, t);
            }
            catch (Exception ex)
            {
                string errore = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                t.err_title = ex.Message;
                t.err_detail = errore;
                t.err_status_code = "500";
                return StatusCode(500, t);
            }
        }

        /// <summary>
        /// Posts a JSON body with to, title, body and priority to /fcm/send, using key-based
        /// Authorization and Sender headers. The returned string is HttpResponseMessage.ToString(),
        /// which gives the status line and headers, not the response content.
        /// </summary>
        private async Task<string> SendNotificationAsync(string token,string title,string body)
        {
            using (var client = new HttpClient())
            {
                string serverKey = "YOUR_FCM_SERVER_KEY";
                string senderId = "YOUR_FCM_SENDER_ID";

                client.BaseAddress = new Uri("https://fcm.googleapis.com");
                client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", $"key={serverKey}");
                client.DefaultRequestHeaders.TryAddWithoutValidation("Sender", $"id={senderId}");

                // An anonymous object serialised by Newtonsoft.Json, whose property names become
                // the JSON keys.
                dynamic data = new
                {
                    to = token,
                    body = body,
                    title = title,
                    priority = "high"
                };

                var jsonBody = Newtonsoft.Json.JsonConvert.SerializeObject(data);
                var content = new StringContent(jsonBody, Encoding.UTF8, "application/json");

                var result = await client.PostAsync("/fcm/send", content);

                return result.ToString();
            }
        }

        /// <summary>
        /// Authenticates a technician by username and password. It returns a signed JWT, the
        /// configuration flags and the technician's reference companies. Failures are reported in
        /// LoginOut's err_status_code, err_title and err_detail as well as through the HTTP status.
        /// </summary>
        [HttpPost("loginTechnical")]
        public async Task<ActionResult<LoginOut>> loginTechnical([FromBody] LoginModel model)
        {
            LoginOut out_model = new LoginOut();
            try
            {
                // These checks return before any database access. The HTTP status here is 200, and
                // only err_status_code carries 400.
                if (string.IsNullOrEmpty(model.Username) || string.IsNullOrEmpty(model.Password))
                {
                    out_model.err_detail = "Username e Password non possono essere vuoti.";
                    out_model.err_title = "Username e Password non possono essere vuoti.";
                    out_model.err_status_code = "400";
                    return StatusCode(200, out_model);
                }
                List<Tecnici> tecnico = new List<Tecnici>();
                string ten = model.Tenant;
                // "VIRTU" technicians are searched in one shared set without a company filter.
                // Other tenants get a per-tenant set that is also filtered on tccodazi.
                if (ten == "VIRTU")
                {
                    _tecnici = _VT_tec.Tecnici;
                    // Take(1) keeps at most one matching technician. Every later tecnico.First()
                    // relies on the count check below.
                    tecnico = await _tecnici.Where(t => t.tcuser == model.Username && t.tcpwd == model.Password).Take(1).ToListAsync();
                }
                else
                {
                    _tecnici = getTecniciByTenant(model.Tenant);
                    tecnico = await _tecnici.Where(t => t.tcuser == model.Username && t.tcpwd == model.Password && t.tccodazi == model.Tenant).Take(1).ToListAsync();
                }

                if (tecnico == null || tecnico.Count == 0)
                {
                    out_model.err_detail = "Username o Password non trovati.";
                    out_model.err_title = "Username o Password non trovati.";
                    out_model.err_status_code = "400";
                    return StatusCode(404, out_model);
                }
                // "tenant" holds the requested tenant, for example "VIRTU", while "tenant2" holds
                // the technician's company code. fillRappNewByInput switches to tenant2 when
                // tenant is "VIRTU". Jti is a fresh GUID, so every login yields a different token.
                var authClaims = new List<Claim>
                {
                    new Claim(ClaimTypes.Name,  tecnico.First().tcuser  ),
                    new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString() ),
                    new Claim("tenant",  model.Tenant),
                    new Claim("tenant2",  tecnico.First().tccodazi),
                    new Claim("tccodice",  tecnico.First().tccodice),
                };

                // The HMAC-SHA256 key is the UTF-8 bytes of JWT:Secret. A missing setting makes
                // GetBytes throw, and the request ends in the 500 branch.
                var authSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_configuration["JWT:Secret"]));
                string VALID_ISSUER = _configuration["JWT:ValidIssuer"];
                string VALID_AUDIENCE = _configuration["JWT:ValidAudience"];

                // Expiry is three calendar months after the server's local time at login.
                DateTime scade = DateTime.Now.AddMonths(3);

                var token = new JwtSecurityToken(
                    issuer: VALID_ISSUER ,
                    audience: VALID_AUDIENCE,
                    expires: scade,
                    claims: authClaims,
                    signingCredentials: new SigningCredentials(authSigningKey, SecurityAlgorithms.HmacSha256)
                    );

                string t = new JwtSecurityTokenHandler().WriteToken(token);
                // Stored on the controller as well as returned to the caller.
                _token = t;
                out_model.Tok = t;
                out_model.Tcdescri = tecnico.First().Tcdescri;
                out_model.Tccodice = tecnico.First().tccodice;
                Conf co = new Conf();

                // Configuration is read for the technician's company under "VIRTU" and for the
                // tenant name otherwise.
                if (model.Tenant.Equals("VIRTU"))
                {
                    string ten2 = tecnico.First().tccodazi;
                    _confLette = await readConf(ten2);
                }
                else
                {
                    _confLette = await readConf(model.Tenant);
                }

                // Flags are copied one by one into a fresh Conf, so a new setting reaches the
                // client only if it is added here.
                co.abilita_naviga = _confLette.abilita_naviga;
                co.abilita_telefona = _confLette.abilita_telefona;
                co.abilita_chiamate = _confLette.abilita_chiamate;
                co.abilita_barcode = _confLette.abilita_barcode;
                co.abilita_manutenzioni = _confLette.abilita_manutenzioni;
                co.chiamate_accetta = _confLette.chiamate_accetta;
                co.chiamate_accetta_barcode = _confLette.chiamate_accetta_barcode;
                co.chiamate_accetta_offline = _confLette.chiamate_accetta_offline;
                co.chiamate_rifiuta = _confLette.chiamate_rifiuta;
                co.chiamate_rifiuta_barcode = _confLette.chiamate_rifiuta_barcode;
                co.chiamate_rifiuta_offline = _confLette.chiamate_rifiuta_offline;
                co.chiamate_chiudi_barcode = _confLette.chiamate_chiudi_barcode;
                co.chiamate_firma_barcode = _confLette.chiamate_firma_barcode;
                co.chiamate_chiudi_salva_barcode = _confLette.chiamate_chiudi_salva_barcode;
                co.chiamate_chiudi_salva_offline = _confLette.chiamate_chiudi_salva_offline;
                co.manutenzioni_accetta = _confLette.manutenzioni_accetta;
                co.manutenzioni_rifiuta = _confLette.manutenzioni_rifiuta;
                co.manutenzioni_accetta_barcode = _confLette.manutenzioni_accetta_barcode;
                co.manutenzioni_accetta_offline = _confLette.manutenzioni_accetta_offline;
                co.manutenzioni_chiudi_barcode = _confLette.manutenzioni_chiudi_barcode;
                co.manutenzioni_firma_barcode = _confLette.manutenzioni_firma_barcode;
                co.manutenzioni_chiudi_salva_barcode = _confLette.manutenzioni_chiudi_salva_barcode;
                co.manutenzioni_chiudi_salva_offline = _confLette.manutenzioni_chiudi_salva_offline;
                co.dpi_checkbox = _confLette.dpi_checkbox;
                co.anagrafica = _confLette.anagrafica;
                co.stato_finale = _confLette.stato_finale;
                co.descrizione_intervento = _confLette.descrizione_intervento;
                co.composizione_impianto = _confLette.composizione_impianto;
                co.note_intervento = _confLette.note_intervento;
                co.esito_intervento = _confLette.esito_intervento;
                co.ora_inizio_fine = _confLette.ora_inizio_fine;
                co.materiali = _confLette.materiali;
                co.diritto_chiamata = _confLette.diritto_chiamata;
                co.manodopera = _confLette.manodopera;
                co.spese_viaggio = _confLette.spese_viaggio;
                co.tipo_pagamento = _confLette.tipo_pagamento;
                co.note_pagamento = _confLette.note_pagamento;
                co.causale = _confLette.causale;
                co.time_sheet = _confLette.time_sheet;
                co.time_sheet_offline = _confLette.time_sheet_offline;
                // Under "VIRTU", the hourly cost comes from the technician's own TecniciTable row,
                // matched on company and technician code. First() throws when no row exists, which
                // ends the login in the 500 branch. Other tenants use the tenant-wide
                // costo_orario.
                if (model.Tenant.Equals("VIRTU"))
                {
                    string ten2 = tecnico.First().tccodazi;
                    string codTec = tecnico.First().tccodice;
                    _tecTable = _VT_tectable.Tectable;
                    TecniciTable app = _tecTable.Where(t => (t.tccodazi.Equals(ten2) && t.tccodice.Equals(codTec) )).First();
                    co.costo_orario = app.tccoor;
                }
                else
                {
                    co.costo_orario = _confLette.costo_orario;
                }
                co.ftp_port = _confLette.ftp_port;
                co.manutenzioni_rifiuta_barcode = _confLette.manutenzioni_rifiuta_barcode;
                co.storico = _confLette.storico;
                co.storico_tecnico = _confLette.storico_tecnico;
                co.storico_interventi = _confLette.storico_interventi;
                co.storico_impianto = _confLette.storico_impianto;
                co.ricerca_impianti = _confLette.ricerca_impianti;
                co.ora_inizio_fine_automatica = _confLette.ora_inizio_fine_automatica;
                co.stampa_orario = _confLette.stampa_orario;
                co.intestazione_stampa = _confLette.intestazione_stampa;
                co.seriale_template_chi = _confLette.seriale_template_chi;
                co.abilita_inserimento_chiamate = _confLette.abilita_inserimento_chiamate;
                co.abilita_data_rapp_edit = _confLette.abilita_data_rapp_edit;
                co.numeri_decimali = _confLette.numeri_decimali;
                co.max_record = _confLette.max_record;
                co.prezzi_visibili = _confLette.prezzi_visibili;
                co.desc_supp_prodotti_visibile = _confLette.desc_supp_prodotti_visibile;
                co.azienda_adhoc = _confLette.azienda_adhoc;
                out_model.Config = co;

                // Only "DISCO" and "VIRTU" fill the company list; any other tenant gets an empty
                // aziende_coll.
                List<AziendaRif> arif = new List<AziendaRif>();
                if(ten == "DISCO")
                {
                    _azi_coll = getAziendeRifByTenant(ten);
                    // Technician codes are compared after trimming both sides, so padded codes
                    // still match.
                    List<AziendaRif> aziende = await _azi_coll.Where(
                        t => t.piazihoc != null  &&
                        t.piazihoc.Equals(ten)  &&
                        t.picodtec != null  &&
                        t.picodtec.Trim().Equals(out_model.Tccodice.Trim())
                        ).ToListAsync();
                    if (aziende.Any())
                    {
                        foreach(var a in aziende)
                        {
                            // Null or empty logo URLs become string.Empty, and the others are
                            // trimmed before the rows are returned.
                            string logo = a.pilogurl != null  && !string.IsNullOrEmpty(a.pilogurl) ? a.pilogurl.Trim() : string.Empty;
                            a.pilogurl = logo;
                            arif.Add(a);
                        }
                    }
                }
                else if(ten == "VIRTU")
                {
                    ten = model.Tenant;
                    string ten2 = tecnico.First().tccodazi;
                    string tecn = tecnico.First().tccodice;
                    // VIRTU rows come from DatiAzienda and are mapped field by field into
                    // AziendaRif. piazihoc is set to the requested tenant, so both branches return
                    // the same shape.
                    _VT_DatiAzi = _VT_DatiAzienda.Dati;

                    List<DatiAzienda> aziende = await _VT_DatiAzi.Where(
                        t => t.azienda.Equals(ten2) && t.tecnico.Equals(tecn)
                        ).ToListAsync();
                    if (aziende.Any())
                    {
                        foreach (var a in aziende)
                        {
                            AziendaRif r = new AziendaRif();
                            string logo = a.url_logo != null && !string.IsNullOrEmpty(a.url_logo) ? a.url_logo.Trim() : string.Empty;
                            r.pilogurl = logo;
                            r.picodtec = a.tecnico;
                            r.pinomede = a.ragsoc;
                            r.pitextin = a.testo_buono;
                            r.pirifazi = a.azienda;
                            r.piazihoc = model.Tenant;
                            arif.Add(r);
                        }
                    }
                }
                out_model.aziende_coll = arif;

                return StatusCode(200, out_model);
            }
            catch (Exception ex)
            {
                // Only the top-level message is reported here, prefixed with "Errore: ", in both
                // title and detail.
                string errore = "Errore: " + ex.Message;
                out_model.err_detail = errore;
                out_model.err_title = errore;
                out_model.err_status_code = "500";
                return StatusCode(500, out_model);
            }
        }

        /// <summary>
        /// Finds the highest existing buono serial containing pref for the company and hands it to
        /// getNewSerialeBuono. With no match, pref followed by five zeros is handed over instead.
        /// Under "VIRTU", the shared report set is used and the company filter switches to ten2.
        /// </summary>
        private async Task<string> getSerBuonoChiamata(string ten, string pref, string ten2)
        {
            string seriale = pref + "00000";
            if (ten == "VIRTU")
            {
                _rapp_new = _VT_rapptable.Rapps;
                ten = ten2;
            }
            else
            {
                _rapp_new = getRappNewByTenant(ten);
            }

            // Serials are compared as strings, so the top row is the numerically largest only
            // while serials share one width; for example, "AB00010" sorts above "AB00009".
            // Contains matches pref anywhere in the trimmed serial.
            List<Rapp_New> m = await _rapp_new.Where( t => t.azienda_impianto == ten && t.ser_buono != null && t.ser_buono.Trim().Contains(pref)).OrderByDescending(t => t.ser_buono).Take(1).ToListAsync();
            if(m != null  && m.Count() > 0 )
            {
                seriale = getNewSerialeBuono(m.First().ser_buono, pref);
            }
            else
            {
                seriale = getNewSerialeBuono(seriale, pref);
            }
            return seriale;
        }

        /// <summary>
        /// Builds an unsaved Rapp_New that records acceptance of call i.seriale_chiamata by the
        /// technician in the token, with newSerial as the report serial. The impianto, chiamata and
        /// tecnico company fields all get the "tenant" claim, or "tenant2" under "VIRTU".
        /// </summary>
        private async Task<Rapp_New> fillRappNewByInput(Input i, string token, string newSerial ,Configurazioni co)
        {
            Rapp_New r = new Rapp_New();
            DateTime dateIni = new DateTime(1900,1,1);
            DateTime adesso = DateTime.Now;
            string ten = getClaimValueByToken(token, "tenant");
            string tecnico = getClaimValueByToken(token, "tccodice");
            if (ten == "VIRTU")
            {
                _chiamate = _VT_chia.Chiamate;
                ten = getClaimValueByToken(token, "tenant2");
            }
            else
            {
                _chiamate = getChiamateByTenant(ten);
            }
            // For non-VIRTU tokens, the second condition is always true, so only the serial is
            // matched within the per-tenant set. Under "VIRTU", the call must also belong to the
            // technician's company. Ordering by chdtapp makes First() below take the earliest
            // call, and First() throws when none matches.
            List<Chiamate> m = await _chiamate.Where(
                t => t.chserial.Trim().Equals(i.seriale_chiamata.Trim()) && (getClaimValueByToken(token, "tenant") != "VIRTU" || t.chcodazi == ten)
                ).OrderBy(t => t.chdtapp).ToListAsync();
            r.seriale_rapportino = newSerial;
            r.tipo_rapportino = string.Empty;
            r.azienda_impianto = ten;
            r.codice_impianto = m.First().chcodimp;
            r.azienda_chiamata = ten;
            r.seriale_chiamata = i.seriale_chiamata;
            r.seriale_commessa = string.Empty;
            r.data_rapportino = adesso;
            r.ora_ini_rapportino = i.ora_ini_rapportino;
            // The end time is fixed at 01:00 while the start time comes from the input, and
            // data_rapportino is the current local time.
            r.ora_fin_rapportino = "01";
            r.min_ini_rapportino = i.min_ini_rapportino;
            r.min_fin_rapportino = "00";
            r.codice_chiusura_1 = string.Empty;
            r.codice_chiusura_2 = string.Empty;
            r.codice_chiusura_3 = string.Empty;
            r.codice_chiusura_4 = string.Empty;
            r.codice_chiusura_5 = string.Empty;
            r.codice_chiusura_6 = string.Empty;
            r.codice_chiusura_7 = string.Empty;
            r.codice_chiusura_8 = string.Empty;
            r.codice_chiusura_9 = string.Empty;
            r.codice_chiusura_10 = string.Empty;
            r.descrizione_intervento = "ACCETTAZIONE chiamata " + i.seriale_chiamata;
            r.stato_finale = string.Empty;
            r.azienda_tecnico = ten;
            r.codice_tecnico = tecnico;
            r.rifiutata = "N";
            r.firma = string.Empty;
            r.incarico = "S";
            // data_validita gets the fixed dateIni rather than the current time.
            r.data_validita = dateIni;
            r.immagine = i.immagine;
            r.ser_buono = string.Empty;
            return r;
        }
    }
}
