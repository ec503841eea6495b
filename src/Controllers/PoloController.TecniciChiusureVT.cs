/*
 * Serves a technician mobile app and its back office. A login checks a technician's credentials
 * and returns a signed JWT with that company's app configuration. The other endpoints list, add,
 * soft-delete and modify technicians and closures, and list customers. Each of them takes the
 * token as a query parameter and reads the company code from its "tenant2" claim through
 * getClaimValueByToken, so a login must come first. That code filters every query and overwrites
 * the company column of incoming records. Deletes only stamp an obsolescence date, which the
 * closure and customer lists then filter out.
 */
using DalnoVia.Models;
using DalnoVia.Models.VT_dbcontext;
using FirebaseAdmin.Messaging;
using Google.Apis.Auth.OAuth2;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Headers;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;
using Microsoft.IdentityModel.Tokens;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using System.Data;
using Google.Apis.Requests;
using System.Net.Security;
using System.Net.Http;
using System.Net.Mail;
using System.Linq;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Matches username, password and tccodute == 1 against the technician table. On success it
        /// builds the token and copies the company configuration into the response. For the one
        /// tenant value tested below, it also attaches the linked companies. Failures are reported
        /// through the err_* fields of LoginOut rather than a bare status.
        /// </summary>
        [HttpPost("loginTechnicalVT")]
        public async Task<ActionResult<LoginOut>> loginTechnicalVT([FromBody] LoginModel model)
        {
            LoginOut o = new LoginOut();
            try
            {
                if (string.IsNullOrEmpty(model.Username) || string.IsNullOrEmpty(model.Password))
                {
                    o.err_detail = "Username e Password non possono essere vuoti.";
                    o.err_title = "Username e Password non possono essere vuoti.";
                    o.err_status_code = "400";
                    return StatusCode(200, o);
                }
                // Reassigns the shared _tecnici field from the context on every call, so the query
                // always uses the current context's set.
                _tecnici = _VT_tecnici.Tecnici;
                // Take(1) limits the result to at most one row, and only that first match is used
                // below. A row whose tccodute is anything other than 1 never matches, even with
                // correct credentials.
                List<Tecnici> tecnico = await _tecnici.Where(t => t.tcuser == model.Username && t.tcpwd == model.Password && t.tccodute == 1).Take(1).ToListAsync();

                if (tecnico == null || tecnico.Count == 0)
                {
                    o.err_detail = "Username o Password non trovati.";
                    o.err_title = "Username o Password non trovati.";
                    o.err_status_code = "400";
                    return StatusCode(404, o);
                }
                // "tenant" carries the value the client sent, while "tenant2" and "tccodice" come
                // from the matched technician row. The list and write endpoints read "tenant2" and
                // "tccodice", never "tenant". A null claim value makes the Claim constructor
                // throw, which ends in the 500 response below.
                var authClaims = new List<Claim> {
                    new Claim(ClaimTypes.Name, model.Username),
                    new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()),
                    new Claim("tenant", model.Tenant),
                    new Claim("tenant2", tecnico.First().tccodazi),
                    new Claim("tccodice", tecnico.First().tccodice)};

                // The signing key is the UTF-8 bytes of the JWT:Secret setting, and the issuer and
                // audience also come from configuration. Changing any of these settings changes
                // every token issued from then on.
                var authSigningKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(_configuration["JWT:Secret"]));
                // Expiry is local DateTime.Now plus three months. AddMonths clamps to the last day
                // of the target month when the same day number does not exist.
                var token = new JwtSecurityToken(
                    issuer: _configuration["JWT:ValidIssuer"],
                    audience: _configuration["JWT:ValidAudience"],
                    expires: DateTime.Now.AddMonths(3),
                    claims: authClaims,
                    signingCredentials: new SigningCredentials(authSigningKey, SecurityAlgorithms.HmacSha256)
                );

                var resultJWT = new JwtSecurityTokenHandler().WriteToken(token);
                // The serialized token is also kept in the _token field for other members of this
                // partial class.
                _token = resultJWT;

                o.Tok = resultJWT;
                o.Tcdescri = tecnico.First().Tcdescri;
                o.Tccodice = tecnico.First().tccodice;
                o.Tcsuper = tecnico.First().tcsuper;
                o.Tenant = tecnico.First().tccodazi;
                // readConf loads the configuration for the technician's company (tccodazi), not
                // the client-sent tenant, and the result is cached in _confLette. Each setting is
                // then copied field by field into a fresh Conf. A setting added to Conf but not
                // copied here reaches the app with its default value.
                Conf c = new Conf();
                _confLette = await readConf(tecnico.First().tccodazi);
                c.abilita_naviga = _confLette.abilita_naviga;
                c.abilita_telefona = _confLette.abilita_telefona;
                c.abilita_chiamate = _confLette.abilita_chiamate;
                c.abilita_barcode = _confLette.abilita_barcode;
                c.abilita_manutenzioni = _confLette.abilita_manutenzioni;
                c.chiamate_accetta = _confLette.chiamate_accetta;
                c.chiamate_accetta_barcode = _confLette.chiamate_accetta_barcode;
                c.chiamate_accetta_offline = _confLette.chiamate_accetta_offline;
                c.chiamate_rifiuta = _confLette.chiamate_rifiuta;
                c.chiamate_rifiuta_barcode = _confLette.chiamate_rifiuta_barcode;
                c.chiamate_rifiuta_offline = _confLette.chiamate_rifiuta_offline;
                c.chiamate_chiudi_barcode = _confLette.chiamate_chiudi_barcode;
                c.chiamate_firma_barcode = _confLette.chiamate_firma_barcode;
                c.chiamate_chiudi_salva_barcode = _confLette.chiamate_chiudi_salva_barcode;
                c.chiamate_chiudi_salva_offline = _confLette.chiamate_chiudi_salva_offline;
                c.manutenzioni_accetta = _confLette.manutenzioni_accetta;
                c.manutenzioni_rifiuta = _confLette.manutenzioni_rifiuta;
                c.manutenzioni_accetta_barcode = _confLette.manutenzioni_accetta_barcode;
                c.manutenzioni_accetta_offline = _confLette.manutenzioni_accetta_offline;
                c.manutenzioni_chiudi_barcode = _confLette.manutenzioni_chiudi_barcode;
                c.manutenzioni_firma_barcode = _confLette.manutenzioni_firma_barcode;
                c.manutenzioni_chiudi_salva_barcode = _confLette.manutenzioni_chiudi_salva_barcode;
                c.manutenzioni_chiudi_salva_offline = _confLette.manutenzioni_chiudi_salva_offline;
                c.dpi_checkbox = _confLette.dpi_checkbox;
                c.anagrafica = _confLette.anagrafica;
                c.stato_finale = _confLette.stato_finale;
                c.descrizione_intervento = _confLette.descrizione_intervento;
                c.composizione_impianto = _confLette.composizione_impianto;
                c.note_intervento = _confLette.note_intervento;
                c.esito_intervento = _confLette.esito_intervento;
                c.ora_inizio_fine = _confLette.ora_inizio_fine;
                c.materiali = _confLette.materiali;
                c.diritto_chiamata = _confLette.diritto_chiamata;
                c.manodopera = _confLette.manodopera;
                c.spese_viaggio = _confLette.spese_viaggio;
                c.tipo_pagamento = _confLette.tipo_pagamento;
                c.note_pagamento = _confLette.note_pagamento;
                c.causale = _confLette.causale;
                c.time_sheet = _confLette.time_sheet;
                c.time_sheet_offline = _confLette.time_sheet_offline;
                c.costo_orario = _confLette.costo_orario;
                c.ftp_port = _confLette.ftp_port;
                c.manutenzioni_rifiuta_barcode = _confLette.manutenzioni_rifiuta_barcode;
                c.storico = _confLette.storico;
                c.storico_tecnico = _confLette.storico_tecnico;
                c.storico_interventi = _confLette.storico_interventi;
                c.storico_impianto = _confLette.storico_impianto;
                c.ricerca_impianti = _confLette.ricerca_impianti;
                c.ora_inizio_fine_automatica = _confLette.ora_inizio_fine_automatica;
                c.stampa_orario = _confLette.stampa_orario;
                c.intestazione_stampa = _confLette.intestazione_stampa;
                c.seriale_template_chi = _confLette.seriale_template_chi;
                c.abilita_inserimento_chiamate = _confLette.abilita_inserimento_chiamate;

                o.Config = c;

                // The linked-company list starts empty and is sent even when nothing is added, so
                // the response always carries a non-null aziende_coll.
                List<AziendaRif> AziRifLst = new List<AziendaRif>();
                string tenant = model.Tenant;
                bool flagAziRif = false;
                // Only this exact tenant string, compared case-sensitively, turns on the
                // linked-company lookup. Every other tenant gets the empty list.
                if (tenant == "DISCO") { flagAziRif = true; }
                if (flagAziRif)
                {
                    // getAziendeRifByTenant returns the queryable to search. Rows match when
                    // piazihoc equals the tenant and picodtec, trimmed, equals the logged-in
                    // technician's trimmed code. The null checks keep Trim from running on null
                    // columns.
                    _azi_coll = getAziendeRifByTenant(tenant);
                    List<AziendaRif> AziRif_List = await _azi_coll.Where(t => t.piazihoc != null && t.piazihoc.Equals(tenant) && t.picodtec != null && t.picodtec.Trim().Equals(o.Tccodice.Trim())).ToListAsync();

                    if (AziRif_List.Any())
                    {
                        foreach (var item in AziRif_List)
                        {
                            // Trims the logo URL and turns a null or empty one into an empty
                            // string so the app gets a uniform value. The change is made only in
                            // memory, because no save follows.
                            string logoUrl = (!string.IsNullOrEmpty(item.pilogurl) ? item.pilogurl.Trim() : string.Empty);
                            item.pilogurl = logoUrl;
                            AziRifLst.Add(item);
                        }
                    }
                }

                o.aziende_coll = AziRifLst;
                return StatusCode(200, o);
            }
            catch (Exception e)
            {
                // Any failure from the query, token creation or configuration read lands here. The
                // HTTP status and err_status_code are both 500, and the message is the top-level
                // exception text with "Errore: " in front.
                string message = "Errore: " + e.Message;
                o.err_detail = message;
                o.err_title = message;
                o.err_status_code = "500";
                return StatusCode(500, o);
            }
        }
        /// <summary>
        /// Returns the technicians of the token's company that have a username. Rows with tcdatobs
        /// set are not excluded, so soft-deleted technicians still appear here.
        /// </summary>
        [HttpGet("tecniciList")]
        public async Task<ActionResult<IEnumerable<TecniciTable>>> tecniciList(string token)
        {
            try
            {
                List<TecniciTable> ilist = new List<TecniciTable>();
                string ten = getClaimValueByToken(token, "tenant2");
                string cod = getClaimValueByToken(token, "tccodice");

                _tecTable = _VT_tectable.Tectable;

                var TEC_List = await _tecTable.Where(t => t.tccodazi.Equals(ten) && t.tcuser != null).ToListAsync();

                foreach (var item in TEC_List) {
                    ilist.Add(item);
                }
                return StatusCode(200,ilist);
            }
            catch (Exception e)
            {
                string message = "Errore: " + e.Message;
                return StatusCode(500, message);
            }
        }
        /// <summary>
        /// Takes no token and filters only on the given username and password, across every
        /// company. It returns all matching rows, not just the first.
        /// </summary>
        [HttpGet("tecniciListAll")]
        public async Task<ActionResult<IEnumerable<TecniciTable>>> tecniciListAll(string usr , string pwd)
        {
            try
            {
                List<TecniciTable> ilist = new List<TecniciTable>();

                _tecTable = _VT_tectable.Tectable;

                var TEC_List = await _tecTable.Where(t => t.tcpwd.Equals(pwd) && t.tcuser.Equals(usr)).ToListAsync();

                foreach (var item in TEC_List)
                {
                    ilist.Add(item);
                }
                return StatusCode(200, ilist);
            }
            catch (Exception e)
            {
                string message = "Errore: " + e.Message;
                return StatusCode(500, message);
            }
        }
        /// <summary>
        /// The client cannot choose the company because tccodazi is overwritten with the token's
        /// "tenant2" value. This claim lookup runs before the try block, so a failure there does
        /// not produce the 500 response below.
        /// </summary>
        [HttpPost]
        [Route("tecnici/add")]
        public async Task<ActionResult<TecniciTable>> addtecnico([FromBody] TecniciTable model, string token)
        {
            string ten = getClaimValueByToken(token, "tenant2");
            model.tccodazi = ten;
            try
            {
                // The insert and save run inside an explicit transaction that commits only after
                // SaveChangesAsync succeeds. If the save throws, disposing the uncommitted
                // transaction rolls it back. The returned model includes any database-generated
                // values that EF wrote back.
                using (var transaction = _VT_tectable.Database.BeginTransaction())
                {
                    await _VT_tectable.Tectable.AddAsync(model);
                    await _VT_tectable.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                // Prefers the inner exception's message, which for EF save failures usually holds
                // the database error text rather than the generic wrapper message.
                string errMsg = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, errMsg);
            }
        }
        /// <summary>
        /// Soft delete that looks a technician up by code within the token's company. It returns
        /// 404 when none matches, and otherwise stamps tcdatobs with the local time and saves the
        /// row, which stays in the table.
        /// </summary>
        [HttpPost]
        [Route("tecnici/del")]
        public async Task<ActionResult<TecniciTable>> deltecnico(string codice, string token)
        {
            string ten = getClaimValueByToken(token, "tenant2");
            _tecTable = _VT_tectable.Tectable;
            List<TecniciTable> modelLst = await _tecTable.Where(t => t.tccodice == codice && t.tccodazi == ten).ToListAsync();
            if (modelLst.Count == 0) { return NotFound(); }
            TecniciTable model = modelLst.First();
            model.tcdatobs = DateTime.Now;
            try
            {
                using (var transaction = _VT_tectable.Database.BeginTransaction())
                {
                    // Setting the state to Modified marks every property as changed, so the update
                    // writes all columns, not only tcdatobs.
                    _VT_tectable.Entry(model).State = EntityState.Modified;
                    await _VT_tectable.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string errMsg = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, errMsg);
            }
        }
        /// <summary>
        /// Attaches the client-sent entity as Modified, so every column of the row with that key is
        /// overwritten with the posted values. Missing fields become null or their defaults. If no
        /// row has that key, SaveChangesAsync throws, and the catch returns 500.
        /// </summary>
        [HttpPost]
        [Route("tecnici/mod")]
        public async Task<ActionResult<TecniciTable>> modtecnico([FromBody] TecniciTable model, string token)
        {
            string ten = getClaimValueByToken(token, "tenant2");
            model.tccodazi = ten;
            try
            {
                using (var transaction = _VT_tectable.Database.BeginTransaction())
                {
                    _VT_tectable.Entry(model).State = EntityState.Modified;
                    await _VT_tectable.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string errMsg = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, errMsg);
            }
        }

        /// <summary>
        /// Returns the closures of the token's company whose codtobso obsolescence date is still
        /// null, so rows soft-deleted through chiusure/del are left out. The tccodice claim is read
        /// but plays no part in the filter.
        /// </summary>
        [HttpGet("chiusureVtList")]
        public async Task<ActionResult<IEnumerable<ChiusureTable>>> chiusureVtList(string token)
        {
            try
            {
                List<ChiusureTable> ilist = new List<ChiusureTable>();
                string ten = getClaimValueByToken(token, "tenant2");
                string cod = getClaimValueByToken(token, "tccodice");

                _chiuTable = _VT_chiutable.Chiutable;

                var chiusure = await _chiuTable.Where(t => t.cccodazi.Equals(ten) && t.codtobso == null).ToListAsync();

                foreach (var item in chiusure)
                {
                    ilist.Add(item);
                }
                return StatusCode(200, ilist);
            }
            catch (Exception e)
            {
                string message = "Errore: " + e.Message;
                return StatusCode(500, message);
            }
        }
        /// <summary>
        /// Works like tecnici/add on the closure context: cccodazi is taken from the token, and the
        /// insert commits inside a transaction.
        /// </summary>
        [HttpPost]
        [Route("chiusure/add")]
        public async Task<ActionResult<ChiusureTable>> addchiusura([FromBody] ChiusureTable model, string token)
        {
            string ten = getClaimValueByToken(token, "tenant2");
            model.cccodazi = ten;
            try
            {
                using (var transaction = _VT_chiutable.Database.BeginTransaction())
                {
                    await _VT_chiutable.Chiutable.AddAsync(model);
                    await _VT_chiutable.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string errMsg = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, errMsg);
            }
        }
        /// <summary>
        /// Soft delete like tecnici/del. It finds the closure by cccodice within the company,
        /// returns 404 if there is none, and otherwise sets codtobso to the local time. That date
        /// is what removes the row from chiusureVtList.
        /// </summary>
        [HttpPost]
        [Route("chiusure/del")]
        public async Task<ActionResult<ChiusureTable>> delchiusura(string codice, string token)
        {
            string ten = getClaimValueByToken(token, "tenant2");
            _chiuTable = _VT_chiutable.Chiutable;
            List<ChiusureTable> modelLst = await _chiuTable.Where(t => t.cccodice == codice && t.cccodazi == ten).ToListAsync();
            if (modelLst.Count == 0) { return NotFound(); }
            ChiusureTable model = modelLst.First();
            model.codtobso = DateTime.Now;
            try
            {
                using (var transaction = _VT_chiutable.Database.BeginTransaction())
                {
                    _VT_chiutable.Entry(model).State = EntityState.Modified;
                    await _VT_chiutable.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string errMsg = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, errMsg);
            }
        }
        /// <summary>
        /// Full-row overwrite like tecnici/mod. cccodazi is forced to the token's company, and
        /// every other column takes the posted value.
        /// </summary>
        [HttpPost]
        [Route("chiusure/mod")]
        public async Task<ActionResult<ChiusureTable>> modchiusura([FromBody] ChiusureTable model, string token)
        {
            string ten = getClaimValueByToken(token, "tenant2");
            model.cccodazi = ten;
            try
            {
                using (var transaction = _VT_chiutable.Database.BeginTransaction())
                {
                    _VT_chiutable.Entry(model).State = EntityState.Modified;
                    await _VT_chiutable.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string errMsg = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, errMsg);
            }
        }

        /// <summary>
        /// Lists the token company's customer records as AnagVT rows from the _VT_anag context.
        /// </summary>
        [HttpGet("anagraficheList")]
        public async Task<ActionResult<IEnumerable<Anag>>> anagraficheList(string token)
        {
            try
            {
                List<AnagVT> ilist = new List<AnagVT>();
                string ten = getClaimValueByToken(token, "tenant2");
                string cod = getClaimValueByToken(token, "tccodice");

                _clientiVT = _VT_anag.Anag;

                // Keeps rows whose antipcon is "C" and whose andtobso obsolescence date is null,
                // for the company taken from "tenant2".
                var clienti = await _clientiVT.Where(t => t.antipcon.Equals("C") && t.andtobso == null && t.ancodazi.Equals(ten)).ToListAsync();

                foreach (var item in clienti)
                {
                    ilist.Add(item);
                }
                return StatusCode(200, ilist);
            }
            catch (Exception e)
            {
                string message = "Errore: " + e.Message;
                return StatusCode(500, message);
            }
        }
    }
}
