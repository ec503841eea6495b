/*
 * Takes charge of a service call and reads and writes the per-tenant counters and job records
 * behind it. presaInCarico passes the token's "tenant" and "tenant2" values to checkChiamataPresa,
 * loads configuration, builds a Rapp_New and inserts it into the database context chosen by the
 * tenant string, then reads the call back for the response. The aggiorna methods overwrite one
 * counter row in a tenant-specific context, each stamping a cpccchk made by getCpccchk(10). The
 * leggi methods find rows by substring or exact match and throw when nothing matches. Several
 * methods reassign shared controller fields (_confLette, _cpwarns, _chiamateprogr, _comm,
 * _VT_Commesse) before querying them.
 */
using DalnoVia.Models;
using DalnoVia.Models.Priroza_dbcontext;
using DalnoVia.Models.Evredex_dbcontext;
using DalnoVia.Models.Sicilia_dbcontext;
using DalnoVia.Models.Discovery_dbcontext;
using DalnoVia.Models.Velridor_dbcontext;
using DalnoVia.Models.Telvelio_dbcontext;
using DalnoVia.Models.Quanevo_dbcontext;
using DalnoVia.Models.Obvovik_dbcontext;
using DalnoVia.Models.DORLELIO_dbcontext;
using DalnoVia.Models.VT_dbcontext;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Newtonsoft.Json;
using JsonSerializer = Newtonsoft.Json.JsonSerializer;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using FirebaseAdmin;
using Google.Apis.Auth.OAuth2;
using FirebaseAdmin.Messaging;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography;
using System.Dynamic;
using Microsoft.AspNetCore.Authorization;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.AspNetCore.StaticFiles;
using JsonConverter = Newtonsoft.Json.JsonConverter;
namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        private async Task<Chiamate_out> presaInCarico(DalnoVia.Models.Input model, string token)
        {
            // ten selects which tenant context receives the new record in the switch below and is
            // also passed to checkChiamataPresa and readConf.
            string ten = getClaimValueByToken(token, "tenant");
            string tenantSecondario = getClaimValueByToken(token, "tenant2");
            // chk_ripetuta is always passed to checkChiamataPresa as an empty string.
            string chk_ripetuta = "";

            Chiamate_out calltec_out = new Chiamate_out();
            // Only a result of exactly 0 lets the call be taken; any other value, positive or
            // negative, leads to the 400 branch.
            int check = await checkChiamataPresa(ten, model.seriale_chiamata, chk_ripetuta, tenantSecondario);

            if (check == 0)
            {
                // _confLette is a shared field, and it must be filled here before
                // fillRappNewByInput, which receives it as an argument.
                _confLette = await readConf(ten);

                var serial = await getSeriale(token);

                // The same rapp_new instance is built once and inserted by whichever case matches
                // ten.
                Rapp_New rapp_new = await fillRappNewByInput(model, token, serial, _confLette);

                switch (ten)
                {
                    // Every case follows the same pattern: add, SaveChangesAsync inside an
                    // explicit transaction, then Commit. If SaveChangesAsync throws, the using
                    // block disposes the uncommitted transaction, which rolls it back, and the
                    // exception leaves presaInCarico without producing an error object.
                    case "LORMEDEX":
                        using (var transaction = _Lormedex_rapp.Database.BeginTransaction())
                        {
                            await _Lormedex_rapp.Rapps.AddAsync(rapp_new);
                            await _Lormedex_rapp.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "CALVEBEX":
                        using (var transaction = _Calvebex_rapp.Database.BeginTransaction())
                        {
                            await _Calvebex_rapp.Rapps.AddAsync(rapp_new);
                            await _Calvebex_rapp.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "LABSE":
                        using (var transaction = _Sicilia_rapp.Database.BeginTransaction())
                        {
                            await _Sicilia_rapp.Rapps.AddAsync(rapp_new);
                            await _Sicilia_rapp.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "DISCO":
                        using (var transaction = _Disco_rapp.Database.BeginTransaction())
                        {
                            await _Disco_rapp.Rapps.AddAsync(rapp_new);
                            await _Disco_rapp.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "VELRIDOR":
                        using (var transaction = _Velridor_rapp.Database.BeginTransaction())
                        {
                            await _Velridor_rapp.Rapps.AddAsync(rapp_new);
                            await _Velridor_rapp.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "GITSR":
                        using (var transaction = _Telvelio_rapp.Database.BeginTransaction())
                        {
                            await _Telvelio_rapp.Rapps.AddAsync(rapp_new);
                            await _Telvelio_rapp.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "QUANEVO":
                        using (var transaction = _Quanevo_rapp.Database.BeginTransaction())
                        {
                            await _Quanevo_rapp.Rapps.AddAsync(rapp_new);
                            await _Quanevo_rapp.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "OBVOVIK2":
                        using (var transaction = _Obvovik_rapp.Database.BeginTransaction())
                        {
                            await _Obvovik_rapp.Rapps.AddAsync(rapp_new);
                            await _Obvovik_rapp.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "DORLELIO00":
                        using (var transaction = _Dorlelio_rapp.Database.BeginTransaction())
                        {
                            await _Dorlelio_rapp.Rapps.AddAsync(rapp_new);
                            await _Dorlelio_rapp.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    // VIRTU writes to _VT_rapptable, whose name does not follow the _X_rapp
                    // pattern of the other cases.
                    case "VIRTU":
                        using (var transaction = _VT_rapptable.Database.BeginTransaction())
                        {
                            await _VT_rapptable.Rapps.AddAsync(rapp_new);
                            await _VT_rapptable.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "DEMO":
                        using (var transaction = _LW_rapp.Database.BeginTransaction())
                        {
                            await _LW_rapp.Rapps.AddAsync(rapp_new);
                            await _LW_rapp.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "BELRITRO":
                        using (var transaction = _Belritro_rapp.Database.BeginTransaction())
                        {
                            await _Belritro_rapp.Rapps.AddAsync(rapp_new);
                            await _Belritro_rapp.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                    case "A0001":
                        using (var transaction = _Sys_rapp.Database.BeginTransaction())
                        {
                            await _Sys_rapp.Rapps.AddAsync(rapp_new);
                            await _Sys_rapp.SaveChangesAsync();
                            transaction.Commit();
                        }
                        break;
                }

                // The call is read only after the insert has committed, so the returned data is
                // taken after the call has been taken in charge.
                Chiamate call = await getChiamataBySerial(model.seriale_chiamata, token);
                calltec_out = fillChiamateOut(call, ten);

                // Status codes are carried as strings inside the output object: "200" on success,
                // "400" below.
                calltec_out.err_status_code = "200";
            }
            else
            {
                // The detail message appends the serial from the input, so the caller can see
                // which call was refused.
                calltec_out.err_title = "Impossibile prendere in carico la chiamata";
                calltec_out.err_detail = "Chiamata precendentemente presa in carico: " + model.seriale_chiamata;
                calltec_out.err_status_code = "400";
            }


            return calltec_out;
        }

        /// <summary>
        /// Sets the call serial counter row for the company to nuovoSeriale and stamps a fresh
        /// cpccchk. Only LORMEDEX, OBVOVIK2 and LABSE are handled; any other tenant changes nothing.
        /// The returned object is always empty.
        /// </summary>
        private async Task<ChiamataSeriale_out> aggiornaSeriale(string tenant, string nuovoSeriale)
        {
            ChiamataSeriale_out cso = new ChiamataSeriale_out();
            // The cpccchk value is generated once before the switch and reused by whichever case
            // runs.
            string cpccchk = getCpccchk(10);

            switch (tenant)
            {
                case "LORMEDEX":
                    using (var transaction = _Lormedex_chiaser.Database.BeginTransaction())
                    {
                        // The row is looked up through the shared _chiamateser set by piditta
                        // equal to the tenant, not through _Lormedex_chiaser. A row for the tenant
                        // must exist, because FirstOrDefault returns null and the next assignment
                        // then throws.
                        ChiamataSeriale chiaser_lormedex = _chiamateser.Where(p => p.piditta.Equals(tenant)).FirstOrDefault();
                        chiaser_lormedex.pinumero = nuovoSeriale;
                        chiaser_lormedex.cpccchk = cpccchk;

                        // Setting the state to Modified on the tenant context marks the whole
                        // entity as changed, so every mapped column of the row is written, not
                        // only pinumero and cpccchk.
                        _Lormedex_chiaser.Entry(chiaser_lormedex).State = EntityState.Modified;
                        await _Lormedex_chiaser.SaveChangesAsync();
                        transaction.Commit();
                    }

                    break;
                case "OBVOVIK2":
                    using (var transaction = _Obvovik_chiaser.Database.BeginTransaction())
                    {
                        // Same lookup and precondition as the LORMEDEX case, but the save goes
                        // through _Obvovik_chiaser.
                        ChiamataSeriale chiaser_obvovik = _chiamateser.Where(p => p.piditta.Equals(tenant)).FirstOrDefault();
                        chiaser_obvovik.pinumero = nuovoSeriale;
                        chiaser_obvovik.cpccchk = cpccchk;

                        _Obvovik_chiaser.Entry(chiaser_obvovik).State = EntityState.Modified;
                        await _Obvovik_chiaser.SaveChangesAsync();
                        transaction.Commit();
                    }

                    break;
                case "LABSE":
                    using (var transaction = _Sicilia_chiaser.Database.BeginTransaction())
                    {
                        // Same lookup and precondition as above, saved through _Sicilia_chiaser.
                        ChiamataSeriale chiaser_sicilia = _chiamateser.Where(p => p.piditta.Equals(tenant)).FirstOrDefault();
                        chiaser_sicilia.pinumero = nuovoSeriale;
                        chiaser_sicilia.cpccchk = cpccchk;

                        _Sicilia_chiaser.Entry(chiaser_sicilia).State = EntityState.Modified;
                        await _Sicilia_chiaser.SaveChangesAsync();
                        transaction.Commit();
                    }

                    break;
            }
            return cso;
        }

        //float
        private async Task<Prog_out> aggiornaprogressivo(string tenant, float nuovoProg, string tablecode, string warncode)
        {
            // Writes nuovoProg into the autonum of the row matching tablecode and warncode
            // exactly, for LORMEDEX, OBVOVIK2 and LABSE only. The returned Prog_out is never
            // filled.
            Prog_out cso = new Prog_out();
            string cpccchk = getCpccchk(10);

            switch (tenant)
            {
                case "LORMEDEX":
                    using (var transaction = _Lormedex_chiaprog.Database.BeginTransaction())
                    {
                        // The row comes from the shared _chiamateprogr set, and there must be a
                        // match. Unlike the LABSE case, this case does not refresh that set first,
                        // so it uses whatever set was assigned earlier.
                        var tmp_prog_lormedex = _chiamateprogr.Where(p => p.tablecode.Equals(tablecode) && p.warncode.Equals(warncode)).FirstOrDefault();
                        // A float widens to a double exactly, but it already holds integers
                        // exactly only up to 16,777,216. For example, 16777217 passed in as
                        // nuovoProg arrives as 16777216.
                        tmp_prog_lormedex.autonum = Convert.ToDouble(nuovoProg);
                        tmp_prog_lormedex.cpccchk = cpccchk;

                        _Lormedex_chiaprog.Entry(tmp_prog_lormedex).State = EntityState.Modified;
                        await _Lormedex_chiaprog.SaveChangesAsync();
                        transaction.Commit();
                    }

                    break;
                case "OBVOVIK2":
                    using (var transaction = _Obvovik_chiaprog.Database.BeginTransaction())
                    {
                        var tmp_prog_obvovik = _chiamateprogr.Where(p => p.tablecode.Equals(tablecode) && p.warncode.Equals(warncode)).FirstOrDefault();
                        tmp_prog_obvovik.autonum = Convert.ToDouble(nuovoProg);
                        tmp_prog_obvovik.cpccchk = cpccchk;

                        _Obvovik_chiaprog.Entry(tmp_prog_obvovik).State = EntityState.Modified;
                        await _Obvovik_chiaprog.SaveChangesAsync();
                        transaction.Commit();
                    }

                    break;
                case "LABSE":
                    using (var transaction = _Sicilia_cpwarn.Database.BeginTransaction())
                    {
                        // For LABSE, the autonum lives in the decimal-typed Prog2 rows, so
                        // _cpwarns is refreshed for the tenant before the lookup.
                        _cpwarns = getCpwarnByTenant(tenant);

                        Prog2 tmp_prog_sicilia = _cpwarns.Where(p => p.tablecode.Equals(tablecode) && p.warncode.Equals(warncode)).FirstOrDefault();
                        // Convert.ToDecimal on a float keeps at most 7 significant digits. For
                        // example, 12345678f becomes 12345680m.
                        tmp_prog_sicilia.autonum = Convert.ToDecimal(nuovoProg);
                        tmp_prog_sicilia.cpccchk = cpccchk;

                        _Sicilia_cpwarn.Entry(tmp_prog_sicilia).State = EntityState.Modified;
                        await _Sicilia_cpwarn.SaveChangesAsync();
                        transaction.Commit();
                    }

                    break;

            }
            return cso;
        }

        //decimal
        private async Task<Prog_out> aggiornaprogressivoDecimal(string tenant, Decimal? nuovoProg, string tablecode, string warncode)
        {
            // Decimal counterpart of aggiornaprogressivo, with no float conversion. It covers
            // LABSE, DORLELIO00, DEMO, BELRITRO and A0001, and any other tenant changes nothing.
            Prog_out cso = new Prog_out();
            string cpccchk = getCpccchk(10);

            switch (tenant)
            {
                case "LABSE":
                    using (var transactionSicilia = _Sicilia_cpwarn.Database.BeginTransaction())
                    {

                        // Each case refreshes the shared _cpwarns for the tenant inside its
                        // transaction, then attaches the found row to that tenant's cpwarn context
                        // to save it.
                        _cpwarns = getCpwarnByTenant(tenant);

                        Prog2 tmp_prog_sicilia = _cpwarns.Where(p => p.tablecode.Equals(tablecode) && p.warncode.Equals(warncode)).FirstOrDefault();
                        // nuovoProg is nullable and is assigned as is, so a null input stores null
                        // in autonum.
                        tmp_prog_sicilia.autonum = nuovoProg;
                        tmp_prog_sicilia.cpccchk = cpccchk;

                        _Sicilia_cpwarn.Entry(tmp_prog_sicilia).State = EntityState.Modified;
                        await _Sicilia_cpwarn.SaveChangesAsync();
                        transactionSicilia.Commit();
                    }
                    break;
                case "DORLELIO00":
                    using (var transactionDorlelio = _DORLELIO_cpwarn.Database.BeginTransaction())
                    {
                        _cpwarns = getCpwarnByTenant(tenant);

                        Prog2 tmp_prog_dorlelio = _cpwarns.Where(p => p.tablecode.Equals(tablecode) && p.warncode.Equals(warncode)).FirstOrDefault();
                        tmp_prog_dorlelio.autonum = nuovoProg;
                        tmp_prog_dorlelio.cpccchk = cpccchk;

                        _DORLELIO_cpwarn.Entry(tmp_prog_dorlelio).State = EntityState.Modified;
                        await _DORLELIO_cpwarn.SaveChangesAsync();
                        transactionDorlelio.Commit();
                    }
                    break;
                case "DEMO":
                    using (var transactionDemo = _LW_cpwarn.Database.BeginTransaction())
                    {
                        _cpwarns = getCpwarnByTenant(tenant);

                        Prog2 tmp_prog_lw = _cpwarns.Where(p => p.tablecode.Equals(tablecode) && p.warncode.Equals(warncode)).FirstOrDefault();
                        tmp_prog_lw.autonum = nuovoProg;
                        tmp_prog_lw.cpccchk = cpccchk;

                        _LW_cpwarn.Entry(tmp_prog_lw).State = EntityState.Modified;
                        await _LW_cpwarn.SaveChangesAsync();
                        transactionDemo.Commit();
                    }
                    break;
                case "BELRITRO":
                    using (var transactionBelritro = _Belritro_cpwarn.Database.BeginTransaction())
                    {
                        _cpwarns = getCpwarnByTenant(tenant);

                        Prog2 tmp_prog_belritro = _cpwarns.Where(p => p.tablecode.Equals(tablecode) && p.warncode.Equals(warncode)).FirstOrDefault();
                        tmp_prog_belritro.autonum = nuovoProg;
                        tmp_prog_belritro.cpccchk = cpccchk;

                        _Belritro_cpwarn.Entry(tmp_prog_belritro).State = EntityState.Modified;
                        await _Belritro_cpwarn.SaveChangesAsync();
                        transactionBelritro.Commit();
                    }
                    break;
                case "A0001":
                    using (var transactionSys = _Sys_cpwarn.Database.BeginTransaction())
                    {
                        _cpwarns = getCpwarnByTenant(tenant);

                        Prog2 tmp_prog_sys = _cpwarns.Where(p => p.tablecode.Equals(tablecode) && p.warncode.Equals(warncode)).FirstOrDefault();
                        tmp_prog_sys.autonum = nuovoProg;
                        tmp_prog_sys.cpccchk = cpccchk;

                        _Sys_cpwarn.Entry(tmp_prog_sys).State = EntityState.Modified;
                        await _Sys_cpwarn.SaveChangesAsync();
                        transactionSys.Commit();
                    }
                    break;
            }
            return cso;
        }

        //VIRTU
        private async Task<Progressivo_out> aggiornaprogressivoVT(string tenant, string tipoProg, int valore)
        {
            // Sets val_prog on the VIRTU counter row for the company and counter type, and echoes
            // the saved values back.
            Progressivo_out cso = new Progressivo_out();
            string cpccchk = getCpccchk(10);
            // All matching rows are loaded, and only the first one is used.
            List<Progressivo> prog = await _VT_progtable.progr.Where(t => t.azienda.Equals(tenant) && t.tipo_prog.Equals(tipoProg)).ToListAsync();

            Progressivo model = prog.FirstOrDefault();
            // If no row matches, model is null and this line throws before the try block, so that
            // error is not turned into err_detail.
            model.val_prog = valore;

            try
            {
                using (var transaction = _VT_progtable.Database.BeginTransaction())
                {
                    _VT_progtable.Entry(model).State = EntityState.Modified;
                    await _VT_progtable.SaveChangesAsync();
                    transaction.Commit();
                }

                cso.azienda = model.azienda;
                cso.tipo_prog = model.tipo_prog;
                cso.val_prog = model.val_prog;
            }
            catch (Exception ex)
            {
                // The inner exception message is preferred because EF Core save failures usually
                // wrap the database error. In that case, the azienda, tipo_prog and val_prog
                // fields stay unset.
                var errorMessage = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
                cso.err_detail = errorMessage;
            }
            return cso;
        }

        //legge cpwarn
        private async Task<Prog> leggiCpwarnSeriale(string tenant, string tablecode)
        {
            // Refreshes the shared _chiamateprogr set for the tenant, then returns the first row
            // whose tablecode contains both the tablecode argument and the tenant as substrings,
            // in any position or order.
            _chiamateprogr = getChiamateProgressiviByTenant(tenant);

            // There is no OrderBy, so if several rows match, which one comes first depends on the
            // database. FirstAsync throws InvalidOperationException when none match.
            return await _chiamateprogr.Where(p => p.tablecode != null && p.tablecode.Contains(tablecode) && p.tablecode.Contains(tenant)).FirstAsync();
        }

        //legge cpwarnd
        private async Task<Prog> leggiCpwarnProg(string tenant, string tablecode, string codiceEsercizio)
        {
            // Same substring match as leggiCpwarnSeriale, with codiceEsercizio as a third required
            // substring of tablecode.
            _chiamateprogr = getChiamateProgressiviByTenant(tenant);

            // All three strings must appear in tablecode. Null tablecodes are excluded before
            // Contains is applied, and an empty result throws.
            return await _chiamateprogr.Where(p => p.tablecode != null && p.tablecode.Contains(tablecode) && p.tablecode.Contains(codiceEsercizio) && p.tablecode.Contains(tenant)).FirstAsync();
        }

        //legge cpwarn decimal
        private async Task<Prog2> leggiCpwarnProgDecimal(string tenant, string tablecode, string codiceEsercizio)
        {
            // Decimal variant that searches the Prog2 rows in _cpwarns, refreshed for the tenant,
            // with the same three-substring rule and the same exception on no match.
            _cpwarns = getCpwarnByTenant(tenant);

            return await _cpwarns.Where(p => p.tablecode != null && p.tablecode.Contains(tablecode) && p.tablecode.Contains(codiceEsercizio) && p.tablecode.Contains(tenant)).FirstAsync();
        }

        //legge cpwarns decimal
        private async Task<Prog2> leggiCpwarnSerialeDecimal(string tenant, string tablecode)
        {
            // Matches tablecode on the tablecode argument and tenant substrings only, with no
            // codiceEsercizio filter, and returns the first decimal row.
            _cpwarns = getCpwarnByTenant(tenant);

            return await _cpwarns.Where(p => p.tablecode != null && p.tablecode.Contains(tablecode) && p.tablecode.Contains(tenant)).FirstAsync();
        }

        //legge il seriale da codcommessa  
        private async Task<string> leggiSerialeByCodCommessa(string tenant, string codice_commessa)
        {
            // Refreshes the shared _comm set for the tenant and returns the laserial of the job
            // whose lacodcom equals codice_commessa exactly.
            _comm = getCommesseByTenant(tenant);

            // FirstAsync throws when no job has that code. Rows with a null lacodcom are skipped
            // before Equals is called.
            Commessa comm = await _comm.Where(p => p.lacodcom != null && p.lacodcom.Equals(codice_commessa)).FirstAsync();

            return comm.laserial;
        }

        //legge il seriale da codcommessa  VT
        private async Task<string> leggiSerialeByCodCommessaVT(string tenant, string codice_commessa)
        {
            // For VIRTU, the job set comes from _VT_Comm and is not selected per tenant, so the
            // tenant is applied as a filter on lacodazi below.
            _VT_Commesse = _VT_Comm.Comm;
            // Both the job code and lacodazi must equal the arguments exactly. A missing match
            // throws rather than returning null.
            CommesseVT comm = await _VT_Commesse.Where(p => p.lacodcom != null && p.lacodcom.Equals(codice_commessa) && p.lacodazi.Equals(tenant)).FirstAsync();

            return comm.laserial;
        }

    }

}
