/*
 * Handles the maintenance endpoints of a multi-tenant controller: it lists a technician's
 * scheduled maintenances, records that one has been taken in charge, and closes one with a report
 * and optional stock movements. Every action takes a token from the query string and reads the
 * tenant and technician codes from its claims. A switch on the tenant string then picks the
 * per-tenant database context to write to. The list merges the technician's own rows with those of
 * colleagues he stands in for, when the tenant has substitution enabled. The write actions first
 * check for an earlier record and refuse with 400, otherwise insert inside an explicit
 * transaction, re-read the maintenance and return it with a string status code that matches the
 * HTTP one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;
using DalnoVia.Models;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Microsoft.AspNetCore.DataProtection.AuthenticatedEncryption;
using Microsoft.Extensions.Options;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.Primitives;
using Microsoft.Extensions.Configuration;
using FirebaseAdmin.Messaging;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Builds the technician's list in blocks. First come his own maintenances, sorted by
        /// ctcodint. Then, if substitution is enabled, comes one block per substitution record,
        /// each sorted on its own. The whole list is therefore not sorted globally. Two
        /// substitution records that name the same replaced technician add his rows twice.
        /// </summary>
        [HttpGet("manutenzioni")]
        public async Task<ActionResult<IEnumerable<Manprog_out>>> manutenzioni(string token)
        {
            try
            {
                // Both claim values come only from the token. No other request parameter narrows
                // the query.
                string ten = getClaimValueByToken(token, "tenant");
                string tecnico = getClaimValueByToken(token, "tccodice");
                // The tenant-specific set is stored in the shared controller field _manutprog. It
                // must be assigned before the queries below, which read that field and not a
                // local.
                _manutprog = getManutenzioniByTenant(ten);

                // The filter on ctcodazi repeats the tenant check at row level. ToListAsync runs
                // the query at this point, so a tenant or technician with no rows yields an empty
                // list, not null.
                List<Manprog> prog = await _manutprog.Where(t => t.tccodice == tecnico && t.ctcodazi == ten).OrderBy(t => t.ctcodint).ToListAsync();
                List<Manprog_out> outlist = new List<Manprog_out>();

                foreach (Manprog man in prog)
                {
                    // Each row is mapped with fillManprogOut, the same mapper that chiudiMan uses
                    // for its reply.
                    Manprog_out output = fillManprogOut(man, ten);
                    outlist.Add(output);
                }

                // Substitution is a per-tenant switch. When it is off, only the technician's own
                // rows are returned.
                bool isSostEnabled = checkSostituzioneAbilitata(ten);

                if (isSostEnabled)
                {
                    // Like _manutprog, _sostituzione is a controller field that is reassigned on
                    // every call.
                    _sostituzione = getSostituzioneByTenant(ten);
                    // Only tscodsos is trimmed before the comparison. The tecnico value from the
                    // token is compared as is, so a claim with surrounding spaces would match no
                    // record. The query is not materialized here and runs when the foreach
                    // enumerates it.
                    var sost = _sostituzione.Where(t => t.tscodazi.Equals(ten) && t.tscodsos.Trim().Equals(tecnico));

                    foreach (Sostituzione record in sost)
                    {
                        // tscodtec is copied without trimming, unlike tscodsos above.
                        string tecnico_sostituito = string.Empty;
                        // A null replaced-technician code becomes an empty string. The query below
                        // then matches only Manprog rows whose tccodice is empty, so such a record
                        // usually adds nothing.
                        if (record.tscodtec is not null)
                        {
                            tecnico_sostituito = record.tscodtec;
                        }
                        else
                            tecnico_sostituito = string.Empty;

                        // The replaced technician's rows are read from the same tenant set and
                        // sorted by ctcodint, the same way as the caller's own rows.
                        List<Manprog> prog_sost = await _manutprog.Where(t => t.tccodice == tecnico_sostituito && t.ctcodazi == ten).OrderBy(t => t.ctcodint).ToListAsync();

                        foreach (Manprog sost_man in prog_sost)
                        {
                            Manprog_out output = fillManprogOut(sost_man, ten);
                            outlist.Add(output);
                        }
                    }
                }

                // Returns 200 with the merged list, which is possibly empty.
                return StatusCode(200, outlist);
            }
            catch (Exception ex)
            {
                // Any failure, including a token whose claims cannot be read, gives 500. The body
                // is only the exception message as a plain string, not a Manprog_out.
                return StatusCode(500, ex.Message);
            }
        }

        /// <summary>
        /// Records a take-in-charge row for one maintenance, identified by pimpianto, picodint and
        /// pidatman. On success it returns the maintenance as re-read after the insert.
        /// </summary>
        [HttpPost]
        [Route("manutenzioni/prendi_in_carico")]
        public async Task<ActionResult<Manprog_out>> prendiInCaricoMan([FromBody] Input model, string token)
        {
            // The tenant is read before the try block. An exception from getClaimValueByToken here
            // is not turned into the 500 reply built below.
            string ten = getClaimValueByToken(token, "tenant");
            Manprog_out output = new Manprog_out();
            try
            {
                // Counts existing take-in-charge records for the same plant, code and date. Any
                // non-zero count, not only 1, leads to the 400 refusal.
                int c = await checkManutenzionePresaInCarico(ten, model.pimpianto, model.picodint, model.pidatman);
                if (c == 0)
                {
                    // The Prese entity is built from the request body and the token. The token
                    // lets the helper take claim values such as the technician.
                    Prese prese = fillPreseByInput(model, token);
                    // Tenant codes map to context fields whose names do not always match the code:
                    // LABSE uses _Sicilia_prese, GITSR uses _Telvelio_prese, DEMO uses _LW_prese
                    // and A0001 uses _Sys_prese. A code not listed writes nothing, but the re-read
                    // and the 200 reply below still run.
                    switch (ten)
                    {
                        case "LORMEDEX":
                            // Each branch has the same shape. If AddAsync or SaveChangesAsync
                            // throws, the using block disposes the transaction without Commit, so
                            // nothing from this insert stays in the database, and the catch
                            // returns 500.
                            using (var transaction = _Lormedex_prese.Database.BeginTransaction())
                            {
                                await _Lormedex_prese.Prese.AddAsync(prese);
                                await _Lormedex_prese.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "CALVEBEX":
                            using (var transaction = _Calvebex_prese.Database.BeginTransaction())
                            {
                                await _Calvebex_prese.Prese.AddAsync(prese);
                                await _Calvebex_prese.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "VELRIDOR":
                            using (var transaction = _Velridor_prese.Database.BeginTransaction())
                            {
                                await _Velridor_prese.Prese.AddAsync(prese);
                                await _Velridor_prese.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "LABSE":
                            using (var transaction = _Sicilia_prese.Database.BeginTransaction())
                            {
                                await _Sicilia_prese.Prese.AddAsync(prese);
                                await _Sicilia_prese.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DISCO":
                            using (var transaction = _Disco_prese.Database.BeginTransaction())
                            {
                                await _Disco_prese.Prese.AddAsync(prese);
                                await _Disco_prese.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "GITSR":
                            using (var transaction = _Telvelio_prese.Database.BeginTransaction())
                            {
                                await _Telvelio_prese.Prese.AddAsync(prese);
                                await _Telvelio_prese.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "QUANEVO":
                            using (var transaction = _Quanevo_prese.Database.BeginTransaction())
                            {
                                await _Quanevo_prese.Prese.AddAsync(prese);
                                await _Quanevo_prese.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "OBVOVIK2":
                            using (var transaction = _Obvovik_prese.Database.BeginTransaction())
                            {
                                await _Obvovik_prese.Prese.AddAsync(prese);
                                await _Obvovik_prese.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DORLELIO00":
                            using (var transaction = _DORLELIO_prese.Database.BeginTransaction())
                            {
                                await _DORLELIO_prese.Prese.AddAsync(prese);
                                await _DORLELIO_prese.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DEMO":
                            using (var transaction = _LW_prese.Database.BeginTransaction())
                            {
                                await _LW_prese.Prese.AddAsync(prese);
                                await _LW_prese.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "BELRITRO":
                            using (var transaction = _Belritro_prese.Database.BeginTransaction())
                            {
                                await _Belritro_prese.Prese.AddAsync(prese);
                                await _Belritro_prese.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "A0001":
                            using (var transaction = _Sys_prese.Database.BeginTransaction())
                            {
                                await _Sys_prese.Prese.AddAsync(prese);
                                await _Sys_prese.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                    }
                    // Reads the maintenance back by the key held in the Prese row just saved. This
                    // happens after the switch, so the reply shows the state after the insert.
                    Manprog man = await getManutenzioneByChiave2(prese, token);
                    // This action maps with fillManprogOut2, while the list and close actions use
                    // fillManprogOut.
                    output = fillManprogOut2(man, ten);
                    output.err_status_code = "200";
                    return StatusCode(200, output);
                }
                else
                {
                    // A refusal: the HTTP status is the "400" that the body reports.
                    output.err_title = "Impossibile prendere in carico";
                    output.err_detail = "Manutenzione precedentemente presa in carico";
                    output.err_status_code = "400";
                    return StatusCode(400, output);
                }
            }
            catch(Exception ex)
            {
                // Prefers the inner exception's message. EF Core's DbUpdateException usually
                // carries the database error there. The outer message still goes into err_title.
                string err_ex = ex.InnerException is not null ? ex.InnerException.Message : ex.Message;
                output.err_title = ex.Message;
                output.err_detail = err_ex;
                output.err_status_code = "500";
                return StatusCode(500, output);
            }
        }
        /// <summary>
        /// Closes a maintenance. It saves a report row to the tenant's report context, then, for
        /// some tenants, writes one stock row per added or removed component. Finally it returns
        /// the re-read maintenance.
        /// </summary>
        [HttpPost]
        [Route("manutenzioni/chiudi")]
        public async Task<ActionResult<Manprog_out>> chiudiMan([FromBody] Input model, string token)
        {
            
            // As in prendiInCaricoMan, both claims are read outside the try block, so a failure
            // here is not caught below.
            string ten = getClaimValueByToken(token, "tenant");
            // The technician code is stamped on every stock row created below.
            string tecnico = getClaimValueByToken(token, "tccodice");
            Manprog_out output = new Manprog_out();

            try
            {
                // The argument order differs from checkManutenzionePresaInCarico: here the date
                // comes before the maintenance code. A non-zero result means a closing already
                // exists, and the call answers 400.
                int chiusa = await checkManutenzioneChiusa(ten, "2", model.pimpianto, model.pidatman, model.picodint);

                if (chiusa == 0)
                {
                    // The tenant configuration is stored in the field _confLette and then handed
                    // to the report builder. It must be loaded before fillRappNewChiudiManByInput
                    // is called.
                    _confLette = await readConf(ten);
                    // A single serial is fetched once and passed to the report and to every stock
                    // row. It is what ties the stock movements of this closing to its report.
                    string newSerial = await getSeriale(token);

                    // The report is built before the switch, so it is the same for every tenant,
                    // and only the target context changes.
                    Rapp_New rapp = await fillRappNewChiudiManByInput(model, token, newSerial, _confLette);
                    // Only LABSE, OBVOVIK2, DORLELIO00, DEMO, BELRITRO and A0001 write stock rows.
                    // The other tenants get the report only, even when parts are sent. A tenant
                    // not listed gets nothing written, yet still receives a "200" reply.
                    switch (ten)
                    {
                        case "LORMEDEX":
                            using (var transaction = _Lormedex_rapp.Database.BeginTransaction())
                            {
                                await _Lormedex_rapp.Rapps.AddAsync(rapp);
                                await _Lormedex_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "CALVEBEX":
                            using (var transaction = _Calvebex_rapp.Database.BeginTransaction())
                            {
                                await _Calvebex_rapp.Rapps.AddAsync(rapp);
                                await _Calvebex_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "VELRIDOR":
                            using (var transaction = _Velridor_rapp.Database.BeginTransaction())
                            {
                                await _Velridor_rapp.Rapps.AddAsync(rapp);
                                await _Velridor_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "LABSE":
                            // Same shape as the insert in prendiInCaricoMan. The report is
                            // committed in its own transaction before any stock row is written.
                            using (var transaction = _Sicilia_rapp.Database.BeginTransaction())
                            {
                                await _Sicilia_rapp.Rapps.AddAsync(rapp);
                                await _Sicilia_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }

                            // The row counter starts at 0 and is incremented before each use, so
                            // numbering starts at 1. It is shared by added and removed parts: with
                            // 2 added and 3 removed, the added rows get 1 and 2 and the removed
                            // rows get 3, 4 and 5.
                            int riga = 0;
                            // A null or empty list skips the stock transaction entirely, so a
                            // closing with no parts writes only the report.
                            if (model.compo_add is not null && model.compo_add.Count() > 0)
                            {
                                // The stock rows use a separate context and transaction from the
                                // report. A failure here leaves the already committed report in
                                // place, rolls back the rows of this list and returns 500.
                                using (var transaction = _Sicilia_mag.Database.BeginTransaction())
                                {
                                    foreach (Saldiart s in model.compo_add)
                                    {
                                        riga = riga + 1;
                                        Mag_New app = saldiartToMag_New(s, riga, newSerial, tecnico);
                                        await _Sicilia_mag.Mag.AddAsync(app);
                                        // SaveChangesAsync runs once per row inside the open
                                        // transaction. Nothing is visible to others until the
                                        // Commit after the loop.
                                        await _Sicilia_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }
                            
                            // Removed components are also recorded as Mag_New rows, through
                            // compo_ImpiaToMag_New. If this block fails, the added-parts rows
                            // committed just above stay saved.
                            if(model.compo_del is not null && model.compo_del.Count() > 0)
                            {
                                using (var transaction = _Sicilia_mag.Database.BeginTransaction())
                                {
                                    foreach (Compo_Impia c_del in model.compo_del)
                                    {
                                        riga = riga + 1;
                                        Mag_New c = compo_ImpiaToMag_New(c_del, riga, newSerial, tecnico);
                                        await _Sicilia_mag.Mag.AddAsync(c);
                                        await _Sicilia_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }
                            break;
                        case "DISCO":
                            using (var transaction = _Disco_rapp.Database.BeginTransaction())
                            {
                                await _Disco_rapp.Rapps.AddAsync(rapp);
                                await _Disco_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "GITSR":
                            using (var transaction = _Telvelio_rapp.Database.BeginTransaction())
                            {
                                await _Telvelio_rapp.Rapps.AddAsync(rapp);
                                await _Telvelio_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "QUANEVO":
                            using (var transaction = _Quanevo_rapp.Database.BeginTransaction())
                            {
                                await _Quanevo_rapp.Rapps.AddAsync(rapp);
                                await _Quanevo_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "OBVOVIK2":
                            using (var transaction = _Obvovik_rapp.Database.BeginTransaction())
                            {
                                await _Obvovik_rapp.Rapps.AddAsync(rapp);
                                await _Obvovik_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            // Same order and numbering as the LABSE branch: report first, then
                            // added parts, then removed parts, with one counter shared by both
                            // lists.
                            int rigaObvovik = 0;
                            if (model.compo_add is not null && model.compo_add.Count() > 0)
                            {
                                // OBVOVIK2 writes its stock rows through _Obvovik_mag, which is
                                // separate from its report context _Obvovik_rapp.
                                using (var transaction = _Obvovik_mag.Database.BeginTransaction())
                                {
                                    foreach (Saldiart s in model.compo_add)
                                    {
                                        rigaObvovik = rigaObvovik + 1;
                                        Mag_New app = saldiartToMag_New(s, rigaObvovik, newSerial, tecnico);
                                        await _Obvovik_mag.Mag.AddAsync(app);
                                        await _Obvovik_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }

                            if(model.compo_del is not null && model.compo_del.Count() > 0)
                            {
                                using (var transaction = _Obvovik_mag.Database.BeginTransaction())
                                {
                                    foreach (Compo_Impia c_del in model.compo_del)
                                    {
                                        rigaObvovik = rigaObvovik + 1;
                                        Mag_New c = compo_ImpiaToMag_New(c_del, rigaObvovik, newSerial, tecnico);
                                        await _Obvovik_mag.Mag.AddAsync(c);
                                        await _Obvovik_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }
                            break;
                        case "DORLELIO00":
                            // The report goes through _Dorlelio_rapp, while the stock rows below
                            // use _DORLELIO_mag. These are two distinct fields.
                            using (var transaction = _Dorlelio_rapp.Database.BeginTransaction())
                            {
                                await _Dorlelio_rapp.Rapps.AddAsync(rapp);
                                await _Dorlelio_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            // Same numbering rule as LABSE: one counter for added and then removed
                            // parts, starting at 1.
                            int rigapms = 0;
                            if (model.compo_add is not null && model.compo_add.Count() > 0)
                            {
                                // As in the other stock branches, this transaction is opened only
                                // when compo_add has at least one element.
                                using (var transaction = _DORLELIO_mag.Database.BeginTransaction())
                                {
                                    foreach (Saldiart s in model.compo_add)
                                    {
                                        rigapms = rigapms + 1;
                                        Mag_New app = saldiartToMag_New(s, rigapms, newSerial, tecnico);
                                        await _DORLELIO_mag.Mag.AddAsync(app);
                                        await _DORLELIO_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }

                            // Removed parts continue the numbering left by the added parts, or
                            // start at 1 if none were added.
                            if (model.compo_del is not null && model.compo_del.Count() > 0)
                            {
                                using (var transaction = _DORLELIO_mag.Database.BeginTransaction())
                                {
                                    foreach (Compo_Impia cpms_del in model.compo_del)
                                    {
                                        rigapms = rigapms + 1;
                                        Mag_New c = compo_ImpiaToMag_New(cpms_del, rigapms, newSerial, tecnico);
                                        await _DORLELIO_mag.Mag.AddAsync(c);
                                        await _DORLELIO_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }
                            break;
                        case "DEMO":
                            // DEMO stores its report through _LW_rapp and its stock rows through
                            // _LW_mag.
                            using (var transaction = _LW_rapp.Database.BeginTransaction())
                            {
                                await _LW_rapp.Rapps.AddAsync(rapp);
                                await _LW_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            // Same counter rule, shared across both lists.
                            int rigalw = 0;
                            if (model.compo_add is not null && model.compo_add.Count() > 0)
                            {
                                using (var transaction = _LW_mag.Database.BeginTransaction())
                                {
                                    foreach (Saldiart s in model.compo_add)
                                    {
                                        rigalw = rigalw + 1;
                                        Mag_New app = saldiartToMag_New(s, rigalw, newSerial, tecnico);
                                        await _LW_mag.Mag.AddAsync(app);
                                        await _LW_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }

                            if(model.compo_del is not null && model.compo_del.Count() > 0)
                            {
                                using (var transaction = _LW_mag.Database.BeginTransaction())
                                {
                                    foreach (Compo_Impia c_del in model.compo_del)
                                    {
                                        rigalw = rigalw + 1;
                                        Mag_New c = compo_ImpiaToMag_New(c_del, rigalw, newSerial, tecnico);
                                        await _LW_mag.Mag.AddAsync(c);
                                        await _LW_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }
                            break;
                        case "BELRITRO":
                            // BELRITRO follows the same three steps: report, then added parts,
                            // then removed parts, each in its own transaction.
                            using (var transaction = _Belritro_rapp.Database.BeginTransaction())
                            {
                                await _Belritro_rapp.Rapps.AddAsync(rapp);
                                await _Belritro_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            // Shared counter for the BELRITRO stock rows, as in the branches
                            // above.
                            int rigatedes = 0;
                            if (model.compo_add is not null && model.compo_add.Count() > 0)
                            {
                                using (var transaction = _Belritro_mag.Database.BeginTransaction())
                                {
                                    foreach (Saldiart s in model.compo_add)
                                    {
                                        rigatedes = rigatedes + 1;
                                        Mag_New app = saldiartToMag_New(s, rigatedes, newSerial, tecnico);
                                        await _Belritro_mag.Mag.AddAsync(app);
                                        await _Belritro_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }

                            if (model.compo_del is not null && model.compo_del.Count() > 0)
                            {
                                using (var transaction = _Belritro_mag.Database.BeginTransaction())
                                {
                                    foreach (Compo_Impia ctedes_del in model.compo_del)
                                    {
                                        rigatedes = rigatedes + 1;
                                        Mag_New c = compo_ImpiaToMag_New(ctedes_del, rigatedes, newSerial, tecnico);
                                        await _Belritro_mag.Mag.AddAsync(c);
                                        await _Belritro_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }
                            break;
                        case "A0001":
                            // A0001 stores its report through _Sys_rapp and its stock rows through
                            // _Sys_mag.
                            using (var transaction = _Sys_rapp.Database.BeginTransaction())
                            {
                                await _Sys_rapp.Rapps.AddAsync(rapp);
                                await _Sys_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            // Shared counter for the A0001 stock rows, starting at 1.
                            int rigasys = 0;
                            if (model.compo_add is not null && model.compo_add.Count() > 0)
                            {
                                using (var transaction = _Sys_mag.Database.BeginTransaction())
                                {
                                    foreach (Saldiart s in model.compo_add)
                                    {
                                        rigasys = rigasys + 1;
                                        Mag_New app = saldiartToMag_New(s, rigasys, newSerial, tecnico);
                                        await _Sys_mag.Mag.AddAsync(app);
                                        await _Sys_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }

                            if (model.compo_del is not null && model.compo_del.Count() > 0)
                            {
                                using (var transaction = _Sys_mag.Database.BeginTransaction())
                                {
                                    foreach (Compo_Impia csys_del in model.compo_del)
                                    {
                                        rigasys = rigasys + 1;
                                        Mag_New c = compo_ImpiaToMag_New(csys_del, rigasys, newSerial, tecnico);
                                        await _Sys_mag.Mag.AddAsync(c);
                                        await _Sys_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }
                            break;
                    }

                    // Reads the maintenance back using the request, the token and the saved
                    // report. This runs after every write, so the reply reflects the closing.
                    Manprog man = await getManutenzioneByChiaveOut(model, token, rapp);
                    // Maps with fillManprogOut, the same mapper used by the list endpoint.
                    output = fillManprogOut(man, ten);
                    output.err_status_code = "200";
                    return StatusCode(200, output);
                }
                else
                {
                    // As with taking charge, the HTTP status is the "400" that the body reports.
                    output.err_title = "Impossibile chiudere la manutenzione";
                    output.err_detail = "Manutenzione precedentemente chiusa";
                    output.err_status_code = "400";
                    return StatusCode(400, output);
                }
            }
            catch(Exception ex)
            {
                // As in prendiInCaricoMan, the inner exception's message is preferred for the
                // detail. A failure after the report commit still returns 500, even though the
                // report is already stored.
                string err_ex = ex.InnerException is not null ? ex.InnerException.Message : ex.Message;
                output.err_title = ex.Message;
                output.err_detail = err_ex;
                output.err_status_code = "500";
                return StatusCode(500, output);
            }
        }
    }
}
