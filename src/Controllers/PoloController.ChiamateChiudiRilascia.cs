/*
 * Two POST endpoints act on a technician's call, identified by tenant claims read from a token.
 * Closing a call writes a report row into the tenant's report database and, for some tenants, one
 * warehouse movement row per added or removed component. Releasing a call looks up an existing
 * report and deletes it. Both pick their database context with a switch on the "tenant" claim,
 * then reload the call by serial and return it through fillChiamateOut with status 200, 400 for a
 * refused request, or 500 with exception messages. A helper builds a Prese record from the input
 * and token claims.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using DalnoVia.Models;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Logging;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {

        /// <summary>
        /// Closes a call. It checks that the call is not already closed, loads the tenant's
        /// configuration, and builds the report from the request body. It saves the report in the
        /// tenant's context and, for tenants with a warehouse context, saves the component
        /// movements. It then returns the reloaded call. The token arrives as a plain string
        /// parameter rather than from the body, and every claim lookup below goes through
        /// getClaimValueByToken on it.
        /// </summary>
        [HttpPost]
        [Route("chiamate/chiudi")]
        public async Task<ActionResult<Chiamate_out>> chiudi([FromBody]Input model, string token)
        {

            // "tenant" selects the database branch in the switch, "tenant2" is passed to the
            // closed-call check and is used for configuration when the tenant is VIRTU, and
            // "tccodice" is stamped on every warehouse row as the technician.
            string ten = getClaimValueByToken(token, "tenant");
            string ten2 = getClaimValueByToken(token, "tenant2");
            string tecnico = getClaimValueByToken(token, "tccodice");

            // Both objects are created before the try so that the catch block can always fill and
            // return calltec_out. m is replaced by the reloaded call on success.
            Chiamate m = new Chiamate();
            Chiamate_out calltec_out = new Chiamate_out();
            try
            {

                // Only a result of exactly 0 lets the close proceed. Any other value takes the 400
                // branch. The "3" argument is passed through unchanged.
                int chiuso = await checkChiamataChiusa(ten, model.seriale_chiamata, "3", ten2);

                if (chiuso == 0)
                {
                    // Running line number for warehouse rows. Each tenant branch that writes
                    // movements resets it to 0 before its first loop.
                    int r = 0;

                    // VIRTU reads its configuration under the secondary tenant code. Every other
                    // tenant uses its own code. The result is stored in the _confLette field
                    // before the report is built.
                    if (ten.Equals("VIRTU"))
                    {
                        _confLette = await readConf(ten2);
                    }
                    else
                    {
                        _confLette = await readConf(ten);
                    }

                    // The serial is fetched once and shared by the report and every warehouse row
                    // of this request, so they all carry the same value.
                    string seriale = await getSeriale(token);
                    // This must run after readConf, because it receives the configuration just
                    // loaded. Calling it earlier would build the report from whatever _confLette
                    // held before.
                    Rapp_New rapp = await fillRappNewChiudiByInput(model, token, seriale, _confLette);

                    // Each case maps a tenant code to its own report context, and in some cases a
                    // warehouse context. There is no default case, so an unlisted tenant writes
                    // nothing but still reaches the reload and the 200 response below.
                    switch (ten)
                    {
                        case "LORMEDEX":
                            // Each branch uses the same pattern: add the report, save, then commit
                            // inside a using block. If SaveChangesAsync throws, Commit is skipped,
                            // the transaction is disposed uncommitted, and the exception goes to
                            // the catch block as a 500.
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
                        // The GITSR code writes through the _Telvelio_rapp context, and has no
                        // warehouse rows.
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
                        // LABSE writes the report through _Sicilia_rapp and the movements through
                        // _Sicilia_mag. These are separate transactions, so the report is already
                        // committed when the warehouse writes start. A failure in a later loop
                        // rolls back only that loop's rows.
                        case "LABSE":
                            using (var transaction = _Sicilia_rapp.Database.BeginTransaction())
                            {
                                await _Sicilia_rapp.Rapps.AddAsync(rapp);
                                await _Sicilia_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            // Restarts numbering, so this request's movements are numbered from 1.
                            r = 0;
                            // A null or empty list skips the block entirely, and no warehouse
                            // transaction is opened.
                            if (model.compo_add != null && model.compo_add.Count() > 0)
                            {
                                // Each row is saved inside the loop, but all rows share one
                                // transaction committed after the loop. If any save fails, every
                                // row already saved in this loop is rolled back together.
                                using (var transaction = _Sicilia_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_add)
                                    {
                                        r = r + 1;
                                        // Added components are converted by saldiartToMag_New,
                                        // using the line number, the shared serial and the
                                        // technician code.
                                        Mag_New mag = saldiartToMag_New(c, r, seriale, tecnico);
                                        await _Sicilia_mag.Mag.AddAsync(mag);
                                        await _Sicilia_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }

                            // The removed components get their own transaction, separate from the
                            // added ones. A failure here leaves the added rows committed.
                            if (model.compo_del != null && model.compo_del.Count() > 0)
                            {
                                using (var transaction = _Sicilia_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_del)
                                    {
                                        // Numbering continues from the add loop without a reset.
                                        // With two added and three removed components, the removed
                                        // rows get 3, 4 and 5, so line numbers stay distinct
                                        // within one request.
                                        r = r + 1;
                                        // Removed components use compo_ImpiaToMag_New instead of
                                        // the add converter, with the same line, serial and
                                        // technician arguments.
                                        Mag_New mag = compo_ImpiaToMag_New(c, r, seriale, tecnico);
                                        await _Sicilia_mag.Mag.AddAsync(mag);
                                        await _Sicilia_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }

                            break;
                        // DISCO follows the same report-then-movements sequence as LABSE, using
                        // the _Disco_rapp and _Disco_mag contexts.
                        case "DISCO":
                            using (var transaction = _Disco_rapp.Database.BeginTransaction())
                            {
                                await _Disco_rapp.Rapps.AddAsync(rapp);
                                await _Disco_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            r = 0;
                            if (model.compo_add != null && model.compo_add.Count() > 0)
                            {
                                using (var transaction = _Disco_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_add)
                                    {
                                        r = r + 1;
                                        Mag_New mag = saldiartToMag_New(c, r, seriale, tecnico);
                                        await _Disco_mag.Mag.AddAsync(mag);
                                        await _Disco_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }

                            if (model.compo_del != null && model.compo_del.Count() > 0)
                            {
                                using (var transaction = _Disco_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_del)
                                    {
                                        r = r + 1;
                                        Mag_New mag = compo_ImpiaToMag_New(c, r, seriale, tecnico);
                                        await _Disco_mag.Mag.AddAsync(mag);
                                        await _Disco_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }
                            break;
                        // OBVOVIK2 uses the same sequence with the _Obvovik_rapp and _Obvovik_mag
                        // contexts.
                        case "OBVOVIK2":
                            using (var transaction = _Obvovik_rapp.Database.BeginTransaction())
                            {
                                await _Obvovik_rapp.Rapps.AddAsync(rapp);
                                await _Obvovik_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            r = 0;
                            if (model.compo_add != null && model.compo_add.Count() > 0)
                            {
                                using (var transaction = _Obvovik_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_add)
                                    {
                                        r = r + 1;
                                        Mag_New mag = saldiartToMag_New(c, r, seriale, tecnico);
                                        await _Obvovik_mag.Mag.AddAsync(mag);
                                        await _Obvovik_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }

                            if (model.compo_del != null && model.compo_del.Count() > 0)
                            {
                                using (var transaction = _Obvovik_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_del)
                                    {
                                        r = r + 1;
                                        Mag_New mag = compo_ImpiaToMag_New(c, r, seriale, tecnico);
                                        await _Obvovik_mag.Mag.AddAsync(mag);
                                        await _Obvovik_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }
                            break;
                        // DORLELIO00 writes reports through _Dorlelio_rapp and movements through
                        // _DORLELIO_mag, with the same numbering and transaction rules.
                        case "DORLELIO00":
                            using (var transaction = _Dorlelio_rapp.Database.BeginTransaction())
                            {
                                await _Dorlelio_rapp.Rapps.AddAsync(rapp);
                                await _Dorlelio_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }

                            r = 0;
                            if (model.compo_add != null && model.compo_add.Count() > 0)
                            {
                                using (var transaction = _DORLELIO_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_add)
                                    {
                                        r = r + 1;
                                        Mag_New mag = saldiartToMag_New(c, r, seriale, tecnico);
                                        await _DORLELIO_mag.Mag.AddAsync(mag);
                                        await _DORLELIO_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }

                            if (model.compo_del != null && model.compo_del.Count() > 0)
                            {
                                using (var transaction = _DORLELIO_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_del)
                                    {
                                        r = r + 1;
                                        Mag_New mag = compo_ImpiaToMag_New(c, r, seriale, tecnico);
                                        await _DORLELIO_mag.Mag.AddAsync(mag);
                                        await _DORLELIO_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }
                            break;
                        // VIRTU only writes the report, through _VT_rapptable. No component
                        // movements are saved even when the lists are filled.
                        case "VIRTU":
                            using (var transaction = _VT_rapptable.Database.BeginTransaction())
                            {
                                await _VT_rapptable.Rapps.AddAsync(rapp);
                                await _VT_rapptable.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        // DEMO uses _LW_rapp for the report and _LW_mag for the component
                        // movements.
                        case "DEMO":
                            using (var transaction = _LW_rapp.Database.BeginTransaction())
                            {
                                await _LW_rapp.Rapps.AddAsync(rapp);
                                await _LW_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }

                            r = 0;
                            if (model.compo_add != null && model.compo_add.Count() > 0)
                            {
                                using (var transaction = _LW_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_add)
                                    {
                                        r = r + 1;
                                        Mag_New mag = saldiartToMag_New(c, r, seriale, tecnico);
                                        await _LW_mag.Mag.AddAsync(mag);
                                        await _LW_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }

                            if (model.compo_del != null && model.compo_del.Count() > 0)
                            {
                                using (var transaction = _LW_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_del)
                                    {
                                        r = r + 1;
                                        Mag_New mag = compo_ImpiaToMag_New(c, r, seriale, tecnico);
                                        await _LW_mag.Mag.AddAsync(mag);
                                        await _LW_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }
                            break;
                        // BELRITRO uses _Belritro_rapp and _Belritro_mag in the same
                        // add-then-remove order.
                        case "BELRITRO":
                            using (var transaction = _Belritro_rapp.Database.BeginTransaction())
                            {
                                await _Belritro_rapp.Rapps.AddAsync(rapp);
                                await _Belritro_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            r = 0;
                            if (model.compo_add != null && model.compo_add.Count() > 0)
                            {
                                using (var transaction = _Belritro_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_add)
                                    {
                                        r = r + 1;
                                        Mag_New mag = saldiartToMag_New(c, r, seriale, tecnico);
                                        await _Belritro_mag.Mag.AddAsync(mag);
                                        await _Belritro_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }

                            if (model.compo_del != null && model.compo_del.Count() > 0)
                            {
                                using (var transaction = _Belritro_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_del)
                                    {
                                        r = r + 1;
                                        Mag_New mag = compo_ImpiaToMag_New(c, r, seriale, tecnico);
                                        await _Belritro_mag.Mag.AddAsync(mag);
                                        await _Belritro_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }
                            break;
                        // A0001 uses _Sys_rapp and _Sys_mag with the same numbering that carries
                        // from the add loop into the remove loop.
                        case "A0001":
                            using (var transaction = _Sys_rapp.Database.BeginTransaction())
                            {
                                await _Sys_rapp.Rapps.AddAsync(rapp);
                                await _Sys_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }

                            r = 0;
                            if (model.compo_add != null && model.compo_add.Count() > 0)
                            {
                                using (var transaction = _Sys_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_add)
                                    {
                                        r = r + 1;
                                        Mag_New mag = saldiartToMag_New(c, r, seriale, tecnico);
                                        await _Sys_mag.Mag.AddAsync(mag);
                                        await _Sys_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }

                            if (model.compo_del != null && model.compo_del.Count() > 0)
                            {
                                using (var transaction = _Sys_mag.Database.BeginTransaction())
                                {
                                    foreach (var c in model.compo_del)
                                    {
                                        r = r + 1;
                                        Mag_New mag = compo_ImpiaToMag_New(c, r, seriale, tecnico);
                                        await _Sys_mag.Mag.AddAsync(mag);
                                        await _Sys_mag.SaveChangesAsync();
                                    }
                                    transaction.Commit();
                                }
                            }
                            break;
                    }

                    // The call is reloaded by the serial stored on the built report rather than
                    // from the request, so the response shows the call as it stands after the
                    // writes.
                    m = await getChiamataBySerial(rapp.seriale_chiamata, token);
                    calltec_out = fillChiamateOut(m, ten);
                    // The status code is also written into the body as a string, matching the HTTP
                    // status passed to StatusCode.
                    calltec_out.err_status_code = "200";
                    return StatusCode(200, calltec_out);
                }
                else
                {
                    // Reached when the closed-call check returns anything other than 0. Nothing
                    // has been written at this point, and the detail echoes the call serial from
                    // the request.
                    calltec_out.err_title = "Impossibile chiudere  la chiamata";
                    calltec_out.err_detail = "Chiamata precendentemente chiusa: " + model.seriale_chiamata;
                    calltec_out.err_status_code = "400";
                    return StatusCode(400, calltec_out);
                }

            }
            catch (Exception ex)
            {
                // err_detail prefers the inner exception's message, which for database save
                // failures usually holds the provider's error. Without an inner exception, title
                // and detail carry the same text.
                string errore = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                calltec_out.err_title = ex.Message;
                calltec_out.err_detail = errore;
                calltec_out.err_status_code = "500";
                return StatusCode(500, calltec_out);
            }
        }

        /// <summary>
        /// Releases a call by deleting its report. The lookup uses the report serial from the body,
        /// not the call serial. Warehouse rows written when the call was closed are not touched
        /// here, even for tenants that wrote them.
        /// </summary>
        [HttpPost]
        [Route("chiamate/rilascia")]
        public async Task<ActionResult<Chiamate_out>> rilascia([FromBody]Input model, string token)
        {

            string ten = getClaimValueByToken(token, "tenant");
            string ten2 = getClaimValueByToken(token, "tenant2");
            string tecnico = getClaimValueByToken(token, "tccodice");

            Chiamate c = new Chiamate();
            Chiamate_out calltec_out = new Chiamate_out();
            try
            {
                // A null result means no report qualified for release and leads to the 400 branch.
                // The empty string argument is passed through unchanged.
                Rapp_New rapportino = await checkChiamataDaRilasciare(ten, model.seriale_rapportino, "", ten2);

                if (rapportino != null)
                {
                    // Same tenant-to-context mapping as in chiudi, again with no default case. An
                    // unlisted tenant deletes nothing but still gets a 200 with the reloaded call.
                    switch (ten)
                    {
                        case "LORMEDEX":
                            using (var transaction = _Lormedex_rapp.Database.BeginTransaction())
                            {
                                // Remove marks the looked-up entity for deletion, and the
                                // following SaveChangesAsync issues the delete inside the
                                // transaction. A failure skips Commit and falls to the 500
                                // handler.
                                _Lormedex_rapp.Rapps.Remove(rapportino);
                                await _Lormedex_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "CALVEBEX":
                            using (var transaction = _Calvebex_rapp.Database.BeginTransaction())
                            {
                                _Calvebex_rapp.Rapps.Remove(rapportino);
                                await _Calvebex_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "VELRIDOR":
                            using (var transaction = _Velridor_rapp.Database.BeginTransaction())
                            {
                                _Velridor_rapp.Rapps.Remove(rapportino);
                                await _Velridor_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "GITSR":
                            using (var transaction = _Telvelio_rapp.Database.BeginTransaction())
                            {
                                _Telvelio_rapp.Rapps.Remove(rapportino);
                                await _Telvelio_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "QUANEVO":
                            using (var transaction = _Quanevo_rapp.Database.BeginTransaction())
                            {
                                _Quanevo_rapp.Rapps.Remove(rapportino);
                                await _Quanevo_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "LABSE":
                            using (var transaction = _Sicilia_rapp.Database.BeginTransaction())
                            {
                                _Sicilia_rapp.Rapps.Remove(rapportino);
                                await _Sicilia_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DISCO":
                            using (var transaction = _Disco_rapp.Database.BeginTransaction())
                            {
                                _Disco_rapp.Rapps.Remove(rapportino);
                                await _Disco_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "OBVOVIK2":
                            using (var transaction = _Obvovik_rapp.Database.BeginTransaction())
                            {
                                _Obvovik_rapp.Rapps.Remove(rapportino);
                                await _Obvovik_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DORLELIO00":
                            using (var transaction = _Dorlelio_rapp.Database.BeginTransaction())
                            {
                                _Dorlelio_rapp.Rapps.Remove(rapportino);
                                await _Dorlelio_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "VIRTU":
                            using (var transaction = _VT_rapptable.Database.BeginTransaction())
                            {
                                _VT_rapptable.Rapps.Remove(rapportino);
                                await _VT_rapptable.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "DEMO":
                            using (var transaction = _LW_rapp.Database.BeginTransaction())
                            {
                                _LW_rapp.Rapps.Remove(rapportino);
                                await _LW_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "BELRITRO":
                            using (var transaction = _Belritro_rapp.Database.BeginTransaction())
                            {
                                _Belritro_rapp.Rapps.Remove(rapportino);
                                await _Belritro_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                        case "A0001":
                            using (var transaction = _Sys_rapp.Database.BeginTransaction())
                            {
                                _Sys_rapp.Rapps.Remove(rapportino);
                                await _Sys_rapp.SaveChangesAsync();
                                transaction.Commit();
                            }
                            break;
                    }
                    // The removed report object stays in memory after the delete, so its
                    // seriale_chiamata can still be used to reload the call for the response.
                    c = await getChiamataBySerial(rapportino.seriale_chiamata, token);
                    calltec_out = fillChiamateOut(c, ten);
                    calltec_out.err_status_code = "200";
                    return StatusCode(200, calltec_out);
                }
                else
                {
                    // The detail lists both serials from the request, one per line via AppendLine,
                    // so the caller can see which pair failed the lookup.
                    calltec_out.err_title = "Impossibile rilasciare  la chiamata.Chiamata non trovata";
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("seriale Chiamata : " + model.seriale_chiamata);
                    sb.AppendLine("seriale Rapportino : " + model.seriale_rapportino);
                    calltec_out.err_detail = sb.ToString();
                    // The text has already been copied into err_detail by ToString, so clearing
                    // the builder does not change the response.
                    sb.Clear();
                    calltec_out.err_status_code = "400";

                    return StatusCode(400, calltec_out);
                }
            }
            catch (Exception ex)
            {
                // Same error mapping as in chiudi: the outer message becomes the title, and the
                // inner message, if any, becomes the detail.
                string errore = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                calltec_out.err_title = ex.Message;
                calltec_out.err_detail = errore;
                calltec_out.err_status_code = "500";
                return StatusCode(500, calltec_out);
            }
        }

        /// <summary>
        /// Builds a Prese from the request and token claims. The company field comes from the
        /// "tenant" claim only, never "tenant2", and the technician comes from "tccodice" instead
        /// of the input. The remaining fields are copied from the input as they are.
        /// </summary>
        private Prese fillPreseByInput(Input i, string token)
        {
            string ten = getClaimValueByToken(token, "tenant");
            string tecnico = getClaimValueByToken(token, "tccodice");

            Prese p = new Prese();

            p.picodazi = ten;
            p.pimpianto = i.pimpianto;
            p.picodint = i.picodint;
            p.picodtec = tecnico;
            p.pidatman = i.pidatman;
            // cpccchk is filled by getCpccchk with argument 10 each time a Prese is built.
            p.cpccchk = getCpccchk(10);

            return p;
        }

    }
}
