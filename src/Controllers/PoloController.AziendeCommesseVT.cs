/*
 * Provides HTTP endpoints that list, add, update and remove rows in several Entity Framework
 * contexts: calls, progressive rows, company references, registrations, present companies, VT job
 * orders and company data. Most endpoints take a token string and read the tenant2 claim, and
 * sometimes the tenant claim, through getClaimValueByToken. That value either filters the query or
 * overwrites the matching key field of the body before saving, so what the client sent in that
 * field is replaced. Every endpoint that writes opens a transaction on the context it touches,
 * adds or marks the entity, saves and commits. A failure inside that block returns 500 with the
 * inner exception's message when there is one. The registration endpoints and AziendePresentiList
 * take no token and work across all rows, while addDatiAzienda chains into readImgAndSave after
 * its commit and needs readConf for the folder it reads from.
 */
using DalnoVia.Models;
using DalnoVia.Models.VT_dbcontext;
using FirebaseAdmin.Messaging;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Services;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding.Binders;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Microsoft.IdentityModel.Tokens;
using Renci.SshNet;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Threading.Tasks;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Deletes one call row matched by chserial together with the caller's tenant2 value, so a
        /// chserial of another company gets the same 404 as a missing one; on success the deleted
        /// entity is returned with 200.
        /// </summary>
        [HttpPost]
        [Route("chiamata/del")]
        public async Task<ActionResult<ChiamateTable>> delChiamata(string chserial, string token)
        {
            string ten = getClaimValueByToken(token, "tenant2");
            _chiatable = _VT_chiatable.Chi;
            var listChia = await _chiatable.Where(t => t.chserial.Equals(chserial) && t.chcodazi.Equals(ten)).ToListAsync();
            if (listChia.Count == 0) { return NotFound(); }
            // If several rows share both chserial and tenant, only the first one returned by the
            // query is deleted.
            ChiamateTable model = listChia.First();
            // elimino il record con quel chserial
            try
            {
                using (var transaction = _VT_chiatable.Database.BeginTransaction())
                {
                    // The entity is already tracked from the query above, so setting Deleted makes
                    // SaveChangesAsync issue the delete inside the open transaction; if saving
                    // throws, the transaction is disposed without Commit and the delete is rolled
                    // back.
                    _VT_chiatable.Entry(model).State = EntityState.Deleted;
                    await _VT_chiatable.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception ex)
            {
                // For a failed SaveChangesAsync the inner exception carries the database
                // provider's error text, which says more than the generic update wrapper, so it is
                // preferred when present.
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Lists the progressive rows whose azienda equals the token's tenant2 value; no match
        /// still returns 200 with an empty list.
        /// </summary>
        [HttpGet("progressiviList")]
        public async Task<ActionResult<IEnumerable<Progressivo>>> progressiviList(string token)
        {
            try
            {
                List<Progressivo> ilist = new List<Progressivo>();
                string ten = getClaimValueByToken(token, "tenant2");
                string tec = getClaimValueByToken(token, "tccodice");
                _VT_prog = _VT_progtable.progr;
                var lispro = await _VT_prog.Where(t => t.azienda.Equals(ten)).ToListAsync();
                foreach (Progressivo rowprc in lispro)
                {
                    ilist.Add(rowprc);
                }
                return StatusCode(200, ilist);
            }
            catch (Exception ex)
            {
                // List endpoints report errors as 500 with the outer message prefixed by "Errore:
                // ", while the write endpoints return the inner message without a prefix.
                var err = "Errore: " + ex.Message;
                return StatusCode(500, err);
            }
        }

        /// <summary>
        /// Updates a progressive row from the body, with azienda overwritten by tenant2 before
        /// saving so the stored row carries the caller's tenant whatever the body held.
        /// </summary>
        [HttpPost]
        [Route("progressivo/mod")]
        public async Task<ActionResult<ChiamateTable>> modProgressivo([FromBody] Progressivo model, string token)
        {
            string ten = getClaimValueByToken(token, "tenant2");
            model.azienda = ten;
            try
            {
                using (var transaction = _VT_progtable.Database.BeginTransaction())
                {
                    // Marking a detached entity Modified makes EF update every mapped column of
                    // the row identified by the key in the body, so properties the body leaves out
                    // are written as their default values.
                    _VT_progtable.Entry(model).State = EntityState.Modified;
                    await _VT_progtable.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception ex)
            {
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Lists the company references whose pirifazi equals tenant2, using the same
        /// copy-and-return pattern as progressiviList.
        /// </summary>
        [HttpGet("aziendeList")]
        public async Task<ActionResult<IEnumerable<AziendaRif>>> aziendeList(string token)
        {
            try
            {
                List<AziendaRif> ilist = new List<AziendaRif>();
                string ten = getClaimValueByToken(token, "tenant2");
                string tec = getClaimValueByToken(token, "tccodice");
                _azi_coll = _VT_azi.Azi;
                var listrig = await _azi_coll.Where(t => t.pirifazi.Equals(ten)).ToListAsync();
                foreach (AziendaRif rowric in listrig)
                {
                    ilist.Add(rowric);
                }
                return StatusCode(200, ilist);
            }
            catch (Exception ex)
            {
                var err = "Errore: " + ex.Message;
                return StatusCode(500, err);
            }
        }

        /// <summary>
        /// Inserts a company reference with piazihoc taken from the tenant claim and pirifazi from
        /// tenant2, so both fields come from the token rather than from the body.
        /// </summary>
        [HttpPost]
        [Route("azienda/add")]
        public async Task<ActionResult<AziendaRif>> addAzienda([FromBody] AziendaRif model, string token)
        {
            string ditta = getClaimValueByToken(token, "tenant");
            string ten = getClaimValueByToken(token, "tenant2");
            model.piazihoc = ditta;
            model.pirifazi = ten;
            _confLette = await readConf(ten);

            try
            {
                using (var transaction = _VT_azi.Database.BeginTransaction())
                {
                    // AddAsync only starts tracking the new entity; the INSERT is sent by
                    // SaveChangesAsync inside the transaction, and the model returned afterwards
                    // includes any values the database generated.
                    await _VT_azi.Azi.AddAsync(model);
                    await _VT_azi.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception ex)
            {
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Stamps piazihoc and pirifazi as addAzienda does, then writes the body back as a full
        /// update by key.
        /// </summary>
        [HttpPost]
        [Route("azienda/mod")]
        public async Task<ActionResult<AziendaRif>> modAzienda([FromBody] AziendaRif model, string token)
        {
            string ditta = getClaimValueByToken(token, "tenant");
            string ten = getClaimValueByToken(token, "tenant2");
            model.piazihoc = ditta;
            model.pirifazi = ten;

            try
            {
                using (var transaction = _VT_azi.Database.BeginTransaction())
                {
                    _VT_azi.Entry(model).State = EntityState.Modified;
                    await _VT_azi.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception ex)
            {
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// The row is found by piazihoc, pirifazi and picodtec together, so a picodtec value alone
        /// cannot reach another tenant's row; no match returns 404 before any transaction starts.
        /// </summary>
        [HttpPost]
        [Route("azienda/del")]
        public async Task<ActionResult<AziendaRif>> delAzienda(string picodtec, string token)
        {
            string ditta = getClaimValueByToken(token, "tenant");
            string ten = getClaimValueByToken(token, "tenant2");
            _azi_coll = _VT_azi.Azi;
            var listAZI = await _azi_coll.Where(t => t.piazihoc.Equals(ditta) && t.pirifazi.Equals(ten) && t.picodtec.Equals(picodtec)).ToListAsync();
            if (listAZI.Count == 0) { return NotFound(); }
            var model = listAZI.First();
            try
            {
                using (var transaction = _VT_azi.Database.BeginTransaction())
                {
                    _VT_azi.Entry(model).State = EntityState.Deleted;
                    await _VT_azi.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception ex)
            {
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Returns every registration ordered by Data ascending; there is no token and no tenant
        /// filter.
        /// </summary>
        [HttpGet("registrazioniList")]
        public async Task<ActionResult<IEnumerable<Registrazione>>> registrazioniList()
        {
            try
            {
                List<Registrazione> ilist = new List<Registrazione>();
                _VT_regi = _VT_reg.Reg;
                var listrig = await _VT_regi.OrderBy(t => t.Data).ToListAsync();
                foreach (Registrazione rowric in listrig)
                {
                    ilist.Add(rowric);
                }
                return StatusCode(200, ilist);
            }
            catch (Exception ex)
            {
                var err = "Errore: " + ex.Message;
                return StatusCode(500, err);
            }
        }

        /// <summary>
        /// Inserts the registration exactly as the body gives it; unlike the tenant-aware endpoints
        /// no field is stamped.
        /// </summary>
        [HttpPost]
        [Route("registrazioni/add")]
        public async Task<ActionResult<Registrazione>> addRegistrazione([FromBody] Registrazione model)
        {
            try
            {
                using (var transaction = _VT_reg.Database.BeginTransaction())
                {
                    await _VT_reg.Reg.AddAsync(model);
                    await _VT_reg.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception ex)
            {
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Writes the body back as a full update of the registration whose key it carries.
        /// </summary>
        [HttpPost]
        [Route("registrazioni/mod")]
        public async Task<ActionResult<Registrazione>> modregistrazione([FromBody] Registrazione model)
        {
            try
            {
                using (var transaction = _VT_reg.Database.BeginTransaction())
                {
                    _VT_reg.Entry(model).State = EntityState.Modified;
                    await _VT_reg.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception ex)
            {
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Finds the registration by Id; when Id is missing from the request, model binding leaves
        /// the int at 0, so only a row with Id 0 could match and otherwise the result is 404.
        /// </summary>
        [HttpPost]
        [Route("registrazioni/del")]
        public async Task<ActionResult<Registrazione>> delRegistrazione(int Id)
        {
            _VT_regi = _VT_reg.Reg;
            var listrigNC = await _VT_regi.Where(t => t.Id == Id).ToListAsync();
            if (listrigNC.Count == 0) { return NotFound(); }
            Registrazione model = listrigNC.First();

            try
            {
                using (var transaction = _VT_reg.Database.BeginTransaction())
                {
                    _VT_reg.Entry(model).State = EntityState.Deleted;
                    await _VT_reg.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception ex)
            {
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Runs a raw SQL join of AZI08 and POL05 on pirifazi = pricodazi and returns the rows for
        /// all tenants as AziendaPres.
        /// </summary>
        [HttpGet("AziendePresentiList")]
        public async Task<ActionResult<IEnumerable<AziendaPres>>> AziendePresentiList()
        {
            List<AziendaPres> ilist = new List<AziendaPres>();
            // The timeout is in seconds, so this query may run up to five minutes before the
            // command fails.
            _VT_AziPres.Database.SetCommandTimeout(300);
            // FromSqlRaw maps result columns by name, so the selected columns must match the
            // mapped properties of AziendaPres; rows need piflgcan 'N' and a pidataan at or after
            // the fixed cutoff.
            var sqlQuery = "SELECT piazihoc,pidenazi,picodtec,TEB_NAME001,pirifazi" +
                       " FROM AZI08 INNER JOIN POL05 ON pirifazi = pricodazi " +
                       "  WHERE piflgcan = 'N' AND pidataan >= '2019-01-01 00:00:00.000' AND pidataan IS NOT NULL";
            var listpres = await _VT_AziPres.Aziende.FromSqlRaw(sqlQuery).ToListAsync();
            foreach (AziendaPres rowric in listpres)
            {
                ilist.Add(rowric);
            }
            return StatusCode(200, ilist);
        }

        /// <summary>
        /// Lists job orders whose lacodazi equals tenant2, read from Comm of _VT_Comm, while the
        /// add, mod and del endpoints below write through CommTable of _VT_CommTable.
        /// </summary>
        [HttpGet("commesseList")]
        public async Task<ActionResult<IEnumerable<CommesseVT>>> commesseList(string token)
        {
            try
            {
                List<CommesseVT> ilist = new List<CommesseVT>();

                string ten = getClaimValueByToken(token, "tenant2");
                _VT_Commesse = _VT_Comm.Comm;

                var listrig = await _VT_Commesse.Where(t => t.lacodazi.Equals(ten)).ToListAsync();
                foreach (CommesseVT rowric in listrig)
                {
                    ilist.Add(rowric);
                }
                return StatusCode(200, ilist);
            }
            catch (Exception ex)
            {
                var err = "Errore: " + ex.Message;
                return StatusCode(500, err);
            }
        }

        /// <summary>
        /// Inserts a job order with latipcli forced to "C" and lacodazi set to tenant2, replacing
        /// whatever the body sent in those two fields.
        /// </summary>
        [HttpPost]
        [Route("commesseVT/add")]
        public async Task<ActionResult<CommesseVT_Table>> addCommessaVT([FromBody] CommesseVT_Table model, string token)
        {
            string ditta = getClaimValueByToken(token, "tenant");
            string ten = getClaimValueByToken(token, "tenant2");
            model.latipcli = "C";
            model.lacodazi = ten;

            try
            {
                using (var transaction = _VT_CommTable.Database.BeginTransaction())
                {
                    await _VT_CommTable.CommTable.AddAsync(model);
                    await _VT_CommTable.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception ex)
            {
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Writes the body back as a full update by key; only lacodazi is stamped, so latipcli
        /// keeps the value the client sent.
        /// </summary>
        [HttpPost]
        [Route("commesseVT/mod")]
        public async Task<ActionResult<CommesseVT_Table>> modCommessaVT([FromBody] CommesseVT_Table model, string token)
        {
            string ditta = getClaimValueByToken(token, "tenant");
            string ten = getClaimValueByToken(token, "tenant2");
            model.lacodazi = ten;

            try
            {
                using (var transaction = _VT_CommTable.Database.BeginTransaction())
                {
                    _VT_CommTable.Entry(model).State = EntityState.Modified;
                    await _VT_CommTable.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception ex)
            {
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// The row stays in the table: the body is written back as a full update with lacodazi set
        /// to tenant2 and ladatchi set to DateTime.Now, the server's local time at the moment of
        /// the request.
        /// </summary>
        [HttpPost]
        [Route("commesseVT/del")]
        public async Task<ActionResult<CommesseVT_Table>> delCommessaVT([FromBody] CommesseVT_Table model, string token)
        {
            string ten = getClaimValueByToken(token, "tenant2");
            model.lacodazi = ten;

            model.ladatchi = DateTime.Now;
            try
            {
                using (var transaction = _VT_CommTable.Database.BeginTransaction())
                {
                    _VT_CommTable.Entry(model).State = EntityState.Modified;
                    await _VT_CommTable.SaveChangesAsync();
                    transaction.Commit();
                }
                return StatusCode(200, model);
            }
            catch (Exception ex)
            {
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return StatusCode(500, message);
            }
        }

        /// <summary>
        /// Lists the company data rows whose azienda equals tenant2, including the logo bytes that
        /// readImgAndSave stores.
        /// </summary>
        [HttpGet("datiaziendaList")]
        public async Task<ActionResult<IEnumerable<DatiAzienda>>> datiaziendaList(string token)
        {
            try
            {
                List<DatiAzienda> ilist = new List<DatiAzienda>();

                string ten = getClaimValueByToken(token, "tenant2");
                _VT_DatiAzi = _VT_DatiAzienda.Dati;

                var listrig = await _VT_DatiAzi.Where(t =>  t.azienda.Equals(ten)).ToListAsync();
                foreach (DatiAzienda rowric in listrig)
                {
                    ilist.Add(rowric);
                }
                return StatusCode(200, ilist);
            }
            catch (Exception ex)
            {
                var err = "Errore: " + ex.Message;
                return StatusCode(500, err);
            }
        }

        /// <summary>
        /// Reads the logo file that the company data names (the file name of url_logo, in the
        /// company's voucher path) into its logo column, saves the row and returns it. When that
        /// file is not there, the row is returned as saved.
        /// </summary>
        private async Task<DatiAzienda> readImgAndSave(string azienda, string tecnico, string path)
        {
            // FirstAsync throws when no row matches azienda and tecnico, and when several match
            // only the first is updated; after addDatiAzienda's insert the new row is there to be
            // found.
            DatiAzienda dati = await _VT_DatiAzienda.Dati.FirstAsync(t => t.azienda == azienda && t.tecnico == tecnico);
            // Path.GetFileName keeps only the last segment of url_logo, so for example url_logo
            // "img/logo.png" with path "buoni" gives "buoni/logo.png"; the empty-string fallbacks
            // keep Path.Combine from throwing on null.
            string file = Path.Combine(path ?? string.Empty, Path.GetFileName(dati.url_logo ?? string.Empty));
            if (!string.IsNullOrEmpty(dati.url_logo) && System.IO.File.Exists(file))
            {
                dati.logo = await System.IO.File.ReadAllBytesAsync(file);
                // The row is tracked from the query above, so assigning logo and saving sends an
                // update of that changed column alone, outside any explicit transaction.
                await _VT_DatiAzienda.SaveChangesAsync();
            }
            return dati;
        }

        /// <summary>
        /// Inserts company data with azienda set to tenant2, then attaches the logo through
        /// readImgAndSave and returns the row as it stands after that second step.
        /// </summary>
        [HttpPost]
        [Route("datiazienda/add")]
        public async Task<ActionResult<DatiAzienda>> addDatiAzienda([FromBody] DatiAzienda model, string token)
        {
            string ditta = getClaimValueByToken(token, "tenant");
            string ten = getClaimValueByToken(token, "tenant2");
            model.azienda = ten;

            // The configuration is loaded before the insert because its path_buoni is the folder
            // that readImgAndSave looks in after the commit.
            _confLette = await readConf(ten);

            try
            {
                using (var transaction = _VT_DatiAzienda.Database.BeginTransaction())
                {
                    await _VT_DatiAzienda.Dati.AddAsync(model);
                    await _VT_DatiAzienda.SaveChangesAsync();
                    transaction.Commit();
                }
                // This runs after Commit, so the inserted row stays even if loading the row,
                // reading the logo file or the second save throws; such a failure still returns
                // 500 through the catch below.
                model = await readImgAndSave(model.azienda, model.tecnico, _confLette.path_buoni);
                return StatusCode(200, model);
            }
            catch (Exception ex)
            {
                var message = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                return StatusCode(500, message);
            }
        }
    }
}
