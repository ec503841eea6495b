/*
 * Create, update, delete and list endpoints for the Anagrafica, rapportini, impianti and chiamate
 * tables, where each handler ties its rows to the tenant read from the "tenant2" claim of the
 * token. Write handlers overwrite the tenant column with that claim, so the value sent in the body
 * is ignored. Update handlers first call isOtherTenantRecord, which loads the stored row, compares
 * its owner with the claim and detaches it again before the incoming model is attached as
 * Modified. Each write runs inside a transaction on its own context. A failure inside the try
 * block becomes a 500 response carrying the inner exception's message when there is one, otherwise
 * the exception's own message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using DalnoVia.Models;

using Microsoft.Extensions.DependencyInjection;
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Http;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Transactions;
using Microsoft.EntityFrameworkCore.Query;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {

        #region ANAGRAFICHE
        /// <summary>
        /// Insert di un record nella tabella Anagrafica
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("anagrafiche/add")]
        public async Task<ActionResult<AnagTable>> addAnagrafica([FromBody] AnagTable model, string token)
        {
            // The tenant comes from the token, not the body; andtobso is the column delAnagrafica
            // stamps to mark a record as deleted, so clearing it here makes every new record start
            // as not deleted.
            string tenant = getClaimValueByToken(token, "tenant2");
            model.annumlis = null;
            model.andtobso = null;
            model.ancodazi = tenant;

            // EF Core usually wraps database errors in DbUpdateException, so taking
            // InnerException's message in the catch surfaces the provider's error text rather than
            // the generic wrapper.
            try
            {
                //creo la transazione tramite comando using (...){}
                using (var transaction = _VT_anagtable.Database.BeginTransaction())
                {
                    // AddAsync only starts tracking; the INSERT runs in SaveChangesAsync, and if
                    // that throws, the transaction is disposed without Commit and so rolled back.
                    // Store-generated values are written back into model, which is what the 200
                    // response returns.
                    await _VT_anagtable.Anagtable.AddAsync(model);
                    await _VT_anagtable.SaveChangesAsync();
                    transaction.Commit();
                }

                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string error = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, error);
            }
        }

        /// <summary>
        /// API da utilizzare con contemporaneo inserimento di ANAGRAFICA, COMMESSA E IMPIANTO
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("anagrafiche/addCommImp")]
        public async Task<ActionResult<AnagTable>> addAnagraficaCommessaImpianto([FromBody] AnagCommImp model, string token)
        {
            // The client, the plant and the commessa all get the token tenant, and antipcon and
            // latipcli are both forced to "C" whatever the body holds.
            string tenant = getClaimValueByToken(token, "tenant2");
            model.cli.annumlis = null;
            model.cli.andtobso = null;
            model.cli.ancodazi = tenant;
            model.cli.antipcon = "C";
            model.imp.imcodazi = tenant;

            model.comm.latipcli = "C";
            model.comm.lacodazi = tenant;

            try
            {
                // When the context uses a retrying execution strategy, a user-started transaction
                // must run inside ExecuteAsync so that a retry repeats the whole lambda, adds and
                // saves included, as one unit.
                var strategy = _VT_anagtable.Database.CreateExecutionStrategy();
                await strategy.ExecuteAsync(async () =>
                {
                    // TransactionScopeAsyncFlowOption.Enabled lets the ambient transaction follow
                    // the awaits below; without it the scope would not flow across them and the
                    // three saves would not share it.
                    using var scope = new TransactionScope(TransactionScopeAsyncFlowOption.Enabled);

                    await _VT_anagtable.Anagtable.AddAsync(model.cli);
                    await _VT_impiatable.Impia.AddAsync(model.imp);
                    await _VT_CommTable.CommTable.AddAsync(model.comm);

                    // The three contexts save in this order; if any SaveChangesAsync throws,
                    // Complete is never reached and disposing the scope rolls back the saves
                    // already made.
                    await _VT_anagtable.SaveChangesAsync();
                    await _VT_impiatable.SaveChangesAsync();
                    await _VT_CommTable.SaveChangesAsync();

                    // Complete only marks the scope to commit; the commit happens when the scope
                    // is disposed at the end of the lambda.
                    scope.Complete();
                });

                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string error = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, error);
            }
        }

        /// <summary>
        /// Update di un record nella tabella Anagrafica
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("anagrafiche/mod")]
        public async Task<ActionResult<AnagTable>> modAnagrafica([FromBody] AnagTable model, string token)
        {
            // The tenant is overwritten before the ownership check, so what is compared is the
            // stored row's owner against the token tenant, never a value from the body.
            string tenant = getClaimValueByToken(token, "tenant2");
            model.ancodazi = tenant;

            try
            {
                // A key that matches no stored row passes this check; the UPDATE then affects zero
                // rows, EF Core throws DbUpdateConcurrencyException, and the catch returns 500.
                if (await isOtherTenantRecord(_VT_anagtable, model, nameof(AnagTable.ancodazi), tenant))
                {
                    return NotFound();
                }

                //creo la transazione tramite comando using (...){}
                using (var transaction = _VT_anagtable.Database.BeginTransaction())
                {
                    // Marking the detached model Modified attaches it and flags every property, so
                    // each column is written from the body; a field the client leaves out is saved
                    // as its default, for example null.
                    _VT_anagtable.Entry(model).State = EntityState.Modified;
                    await _VT_anagtable.SaveChangesAsync();
                    transaction.Commit();
                }

                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string error = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, error);
            }
        }

        /// <summary>
        /// Delete di un record nella tabella Anagrafiche
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("anagrafiche/del")]
        public async Task<ActionResult<AnagTable>> delAnagrafica([FromBody] AnagTable model, string token)
        {
            string tenant = getClaimValueByToken(token, "tenant2");
            model.ancodazi = tenant;
            // Deletion is soft: andtobso is set to the server's local time and the row is updated,
            // not removed. The whole entity is still written as Modified, so other columns also
            // take the body's values.
            model.andtobso = DateTime.Now;

            try
            {
                if (await isOtherTenantRecord(_VT_anagtable, model, nameof(AnagTable.ancodazi), tenant))
                {
                    return NotFound();
                }
                //creo la transazione tramite comando using (...){}
                using (var transaction = _VT_anagtable.Database.BeginTransaction())
                {
                    _VT_anagtable.Entry(model).State = EntityState.Modified;
                    await _VT_anagtable.SaveChangesAsync();
                    transaction.Commit();
                }

                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string error = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, error);
            }
        }

        #endregion ANAGRAFICHE

        #region RAPPORTINI_NEW

        /// <summary>
        /// Elenco dei dati della tabella RAPPORTINI
        /// </summary>
        /// <returns></returns>
        [HttpGet("rappnewList")]
        public async Task<ActionResult<IEnumerable<Rapp_New_View>>> rappnewList(string token)
        {
            try
            {
                IList<Rapp_New_View> ilist = new List<Rapp_New_View>();

                // tecn is read but the query filters on the tenant alone.
                string azie = getClaimValueByToken(token, "tenant2");
                string tecn = getClaimValueByToken(token, "tccodice");

                _rapp_new_view = _VT_rapp.Rapps;
                // Equals inside the expression becomes an SQL equality. Take(100) caps the result
                // at 100 rows, and with no OrderBy the database decides which 100 are returned.
                var list = await _rapp_new_view.Where(t => t.azienda_chiamata.Equals(azie)).Take(100).ToListAsync();
                foreach (var item in list)
                {
                    ilist.Add(item);
                }

                return StatusCode(200, ilist);
            }
            catch (Exception ex)
            {
                // Unlike the write handlers, only the outer message is returned, prefixed with
                // "Errore: ".
                string error = "Errore: " + ex.Message;
                return StatusCode(500, error);
            }
        }

        //INSERT
        [HttpPost]
        [Route("rappnew/add")]
        public async Task<ActionResult<Rapp_New>> addRappnew([FromBody] Rapp_New model, string token)
        {
            // All three tenant columns are forced to the token tenant, so a new rapportino cannot
            // point at another tenant's call, plant or technician through these fields.
            string tenant = getClaimValueByToken(token, "tenant2");
            model.azienda_chiamata = tenant;
            model.azienda_impianto = tenant;
            model.azienda_tecnico = tenant;

            try
            {
                //creo la transazione tramite comando using (...){}
                using (var transaction = _VT_rapptable.Database.BeginTransaction())
                {
                    await _VT_rapptable.Rapps.AddAsync(model);
                    await _VT_rapptable.SaveChangesAsync();
                    transaction.Commit();
                }

                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string error = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, error);
            }
        }

        //UPDATE
        [HttpPost]
        [Route("rappnew/mod")]
        public async Task<ActionResult<Rapp_New>> modRappnew([FromBody] Rapp_New model, string token)
        {
            string tenant = getClaimValueByToken(token, "tenant2");
            model.azienda_chiamata = tenant;
            model.azienda_impianto = tenant;
            model.azienda_tecnico = tenant;

            try
            {
                // Ownership is decided by azienda_chiamata alone, although all three tenant
                // columns were overwritten above.
                if (await isOtherTenantRecord(_VT_rapptable, model, nameof(Rapp_New.azienda_chiamata), tenant))
                {
                    return NotFound();
                }

                //creo la transazione tramite comando using (...){}
                using (var transaction = _VT_rapptable.Database.BeginTransaction())
                {
                    _VT_rapptable.Entry(model).State = EntityState.Modified;
                    await _VT_rapptable.SaveChangesAsync();
                    transaction.Commit();
                }

                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string error = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, error);
            }
        }

        //DELETE
        [HttpPost]
        [Route("rappnew/del")]
        public async Task<ActionResult<Rapp_New>> delRappnew(string serialeRapportino, string token)
        {
            string tenant = getClaimValueByToken(token, "tenant2");

            _rapp_new = _VT_rapptable.Rapps;
            // The lookup runs before the try block, so an exception here is not turned into a 500
            // by the catch below. Filtering on the tenant as well means another tenant's serial
            // gets the same 404 as an unknown one.
            var list = await _rapp_new.Where(t => t.seriale_rapportino.Equals(serialeRapportino) && t.azienda_chiamata.Equals(tenant)).ToListAsync();
            // A serial that matches nothing is answered as not found.
            if (list.Count == 0) { return NotFound(); }
            // If several rows share the serial, only the first one returned is deleted.
            var model = list.First();

            try
            {
                //creo la transazione tramite comando using (...){}
                using (var transaction = _VT_rapptable.Database.BeginTransaction())
                {
                    // The entity was loaded by the query above and is already tracked; setting
                    // Deleted issues a real DELETE, unlike the soft deletes for Anagrafica and
                    // impianti.
                    _VT_rapptable.Entry(model).State = EntityState.Deleted;
                    await _VT_rapptable.SaveChangesAsync();
                    transaction.Commit();
                }

                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string error = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, error);
            }
        }

        #endregion RAPPORTINI_NEW

        #region IMPIANTI

        /// <summary>
        /// Elenco impianti
        /// </summary>
        /// <returns></returns>
        [HttpGet("impiantiList")]
        public async Task<ActionResult<IEnumerable<ImpiantoTable>>> impiantiList(string token)
        {
            try
            {
                // Every plant of the tenant is returned, with no row limit.
                IList<Impianto> ilist = new List<Impianto>();
                string azie = getClaimValueByToken(token, "tenant2");
                string tecn = getClaimValueByToken(token, "tccodice");

                _impianto = _VT_impia.Impia;
                var list = await _impianto.Where(t => t.imcodazi.Equals(azie)).ToListAsync();
                foreach (var item in list)
                {
                    ilist.Add(item);
                }

                return StatusCode(200, ilist);
            }
            catch (Exception ex)
            {
                string error = "Errore: " + ex.Message;
                return StatusCode(500, error);
            }
        }

        /// <summary>
        /// Same as impiantiList, but reads through the _VT_impiaMngr context.
        /// </summary>
        [HttpGet("impiantiListMngr")]
        public async Task<ActionResult<IEnumerable<ImpiantoTable>>> impiantiListMngr(string token)
        {
            try
            {
                IList<Impianto> ilist = new List<Impianto>();
                string azie = getClaimValueByToken(token, "tenant2");
                string tecn = getClaimValueByToken(token, "tccodice");

                _impianto = _VT_impiaMngr.Impia;
                var list = await _impianto.Where(t => t.imcodazi.Equals(azie)).ToListAsync();
                foreach (var item in list)
                {
                    ilist.Add(item);
                }

                return StatusCode(200, ilist);
            }
            catch (Exception ex)
            {
                string error = "Errore: " + ex.Message;
                return StatusCode(500, error);
            }
        }

        /// <summary>
        /// Insert di un record nella tabella IMPIANTI
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("impianti/add")]
        public async Task<ActionResult<ImpiantoTable>> addImpianto([FromBody] ImpiantoTable model, string token)
        {
            string tenant = getClaimValueByToken(token, "tenant2");
            // The tenant column is forced to the claim before the insert.
            model.imcodazi = tenant;

            try
            {
                //creo la transazione tramite comando using (...){}
                using (var transaction = _VT_impiatable.Database.BeginTransaction())
                {
                    await _VT_impiatable.Impia.AddAsync(model);
                    await _VT_impiatable.SaveChangesAsync();
                    transaction.Commit();
                }

                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string error = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, error);
            }
        }

        /// <summary>
        /// Update di un record nella tabella IMPIANTI
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [Route("impianto/mod")]
        public async Task<ActionResult<ImpiantoTable>> modImpianto([FromBody] ImpiantoTable model, string token)
        {
            string tenant = getClaimValueByToken(token, "tenant2");
            model.imcodazi = tenant;

            try
            {
                // Uses imcodazi as the owner column; see isOtherTenantRecord for how a missing row
                // is treated.
                if (await isOtherTenantRecord(_VT_impiatable, model, nameof(ImpiantoTable.imcodazi), tenant))
                {
                    return NotFound();
                }
                using (var transaction = _VT_impiatable.Database.BeginTransaction())
                {
                    // Every column is written from the body, as in modAnagrafica.
                    _VT_impiatable.Entry(model).State = EntityState.Modified;

                    await _VT_impiatable.SaveChangesAsync();
                    transaction.Commit();
                }

                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string error = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, error);
            }
        }

        [HttpPost]
        [Route("impianto/del")]
        public async Task<ActionResult<ImpiantoTable>> delImpianto(string imcodimp, string token)
        {
            string tenant = getClaimValueByToken(token, "tenant2");

            _impiaTable = _VT_impiatable.Impia;

            // The lookup sits outside the try, and matching on both code and tenant makes another
            // tenant's plant indistinguishable from a missing one.
            var list = await _impiaTable.Where(t => t.imcodimp.Equals(imcodimp) && t.imcodazi.Equals(tenant)).ToListAsync();
            // A code that matches nothing is answered as not found.
            if (list.Count == 0) { return NotFound(); }
            var model = list.First();
            // Soft delete: imfinatt gets the current local time. Because the entity was loaded
            // from the database, marking it Modified writes back its stored values plus this date.
            model.imfinatt = DateTime.Now;

            try
            {
                using (var transaction = _VT_impiatable.Database.BeginTransaction())
                {
                    _VT_impiatable.Entry(model).State = EntityState.Modified;

                    await _VT_impiatable.SaveChangesAsync();
                    transaction.Commit();
                }

                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string error = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, error);
            }
        }

        #endregion IMPIANTI

        #region CHIAMATE

        /// <summary>
        /// Lists every call whose chcodazi equals the token tenant, with no row limit.
        /// </summary>
        [HttpGet("chiamateList")]
        public async Task<ActionResult<IEnumerable<ChiamateTable>>> chiamateList(string token)
        {
            try
            {
                IList<Chiamate> ilist = new List<Chiamate>();
                string azie = getClaimValueByToken(token, "tenant2");
                string tecn = getClaimValueByToken(token, "tccodice");

                _chiamate = _VT_chia.Chiamate;
                var list = await _chiamate.Where(t => t.chcodazi.Equals(azie)).ToListAsync();
                foreach (var item in list)
                {
                    ilist.Add(item);
                }

                return StatusCode(200, ilist);
            }
            catch (Exception ex)
            {
                string error = "Errore: " + ex.Message;
                return StatusCode(500, error);
            }
        }

        /// <summary>
        /// Same filter as chiamateList, read through the _VT_chiaMngr context.
        /// </summary>
        [HttpGet("chiamateListMngr")]
        public async Task<ActionResult<IEnumerable<Chiamate>>> chiamateListMngr(string token)
        {
            try
            {
                IList<Chiamate> ilist = new List<Chiamate>();
                string azie = getClaimValueByToken(token, "tenant2");
                string tecn = getClaimValueByToken(token, "tccodice");

                _chiamate = _VT_chiaMngr.Chiamate;
                var list = await _chiamate.Where(t => t.chcodazi.Equals(azie)).ToListAsync();
                foreach (var item in list)
                {
                    ilist.Add(item);
                }

                return StatusCode(200, ilist);
            }
            catch (Exception ex)
            {
                string error = "Errore: " + ex.Message;
                return StatusCode(500, error);
            }
        }

        [HttpPost]
        [Route("chiamata/add")]
        public async Task<ActionResult<ChiamateTable>> addChiamata([FromBody] ChiamateTable model, string token)
        {
            // Inserts go through the Chi set of _VT_chiatable, while the lists read other
            // contexts.
            string tenant = getClaimValueByToken(token, "tenant2");
            model.chcodazi = tenant;

            try
            {
                using (var transaction = _VT_chiatable.Database.BeginTransaction())
                {
                    // The insert runs in SaveChangesAsync; if it throws, the transaction is rolled
                    // back on dispose and the catch returns 500.
                    await _VT_chiatable.Chi.AddAsync(model);
                    await _VT_chiatable.SaveChangesAsync();
                    transaction.Commit();
                }

                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string error = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, error);
            }
        }

        [HttpPost]
        [Route("chiamata/mod")]
        public async Task<ActionResult<ChiamateTable>> modChiamata([FromBody] ChiamateTable model, string token)
        {
            // The claim replaces chcodazi before the check, so the stored owner is compared with
            // the token tenant.
            string tenant = getClaimValueByToken(token, "tenant2");
            model.chcodazi = tenant;

            try
            {
                if (await isOtherTenantRecord(_VT_chiatable, model, nameof(ChiamateTable.chcodazi), tenant))
                {
                    return NotFound();
                }

                using (var transaction = _VT_chiatable.Database.BeginTransaction())
                {
                    // Every column is written from the body, as in the other mod handlers.
                    _VT_chiatable.Entry(model).State = EntityState.Modified;
                    await _VT_chiatable.SaveChangesAsync();
                    transaction.Commit();
                }

                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                string error = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, error);
            }
        }

        /// <summary>
        /// Callers must run this before attaching model, since it loads and then detaches the
        /// stored row with the same key. It returns true only when such a row exists and belongs to
        /// a different tenant.
        /// </summary>
        private static async Task<bool> isOtherTenantRecord<T>(DbContext ctx, T model, string tenantProperty, string tenant) where T : class
        {
            // Entry on an untracked model yields a Detached entry without attaching it, which is
            // enough to read its key values through the EF metadata.
            var entry = ctx.Entry(model);
            // The key values are taken in the primary key's property order, which is the order
            // FindAsync expects, so composite keys work too.
            var keyValues = entry.Metadata.FindPrimaryKey().Properties
                .Select(p => entry.Property(p.Name).CurrentValue)
                .ToArray();
            // FindAsync looks in the change tracker first, then queries the database, and tracks
            // what it loads.
            var existing = await ctx.FindAsync<T>(keyValues);
            if (existing == null)
            {
                // A missing row is not treated as another tenant's; the caller goes on to its
                // update.
                return false;
            }
            var existingEntry = ctx.Entry(existing);
            // The owner is read as a string; a null stored owner compared with a non-null tenant
            // counts as different.
            var owner = existingEntry.Property(tenantProperty).CurrentValue as string;
            // Detaching is required: if the loaded row stayed tracked, attaching the incoming
            // model with the same key would fail because another instance with that key is already
            // tracked.
            existingEntry.State = EntityState.Detached;
            // string.Equals is ordinal and case-sensitive: stored "A" against token "B" returns
            // true and the caller answers 404, and "A" against "a" also counts as another tenant.
            return !string.Equals(owner, tenant);
        }

        #endregion CHIAMATE
    }
}
