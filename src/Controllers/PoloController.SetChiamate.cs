/*
 * Creates one service call for a tenant by copying the company's template call, saving the copy
 * and reading it back as a Chiamate_out. readConf supplies the template serial. Matching rows come
 * from the tenant's lookup table. fillChiamateTableInput builds the new row from the first match,
 * and the switch saves it in a transaction on that tenant's own context. The shared fields
 * _chiatable, _confLette and _chiamate are overwritten along the way, so after the call they hold
 * this request's values.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using DalnoVia.Models;
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Distributed;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.WebUtilities;
using System.Net.Mail;
using Microsoft.AspNetCore.Mvc.Routing;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Creates one service call for tenant ten from that company's template call and returns it
        /// as read back from the tenant's database. ten2 is used only when ten is "VIRTU", where it
        /// names the company whose configuration and template are read and whose call is read back.
        /// </summary>
        [NonAction]
        public async Task<Chiamate_out> setChiamate(string ten,
            string tecnico,
            string codimp,
            string serLetto,
            string progLetto,
            string ten2,
            string codice_commessa)
        {
            // Stays empty only until one of the two branches below copies seriale_template_chi
            // from the configuration.
            string serialeTemplate = string.Empty;
            // The table is always chosen by ten, so for VIRTU it is VIRTU's table, even though the
            // rows are then filtered by ten2. It is used only to find the template, never to save.
            _chiatable = getChiamateTableByTenant(ten);
            ChiamateTable nuovaChiamata = new ChiamateTable();
            // If no row matches both the company code and the template serial, this list stays
            // empty, and each FirstOrDefault below hands null to fillChiamateTableInput.
            var lstRet = new List<ChiamateTable>();
            // For VIRTU, ten2 replaces ten in both the configuration read and the company filter,
            // so the template belongs to the named company inside VIRTU's table.
            if (ten == "VIRTU")
            {
                _confLette = await readConf(ten2);
                serialeTemplate = _confLette.seriale_template_chi;
                // Rows with a null company code or serial are excluded before Equals is applied,
                // so both columns must be set for a row to count as the template.
                lstRet = await _chiatable.Where(t=>t.chcodazi != null && t.chcodazi.Equals(ten2) &&
                    t.chserial != null && t.chserial.Equals(serialeTemplate)).ToListAsync();
            }
            else
            {
                // Any other tenant reads its own configuration and looks for its template under
                // its own company code.
                _confLette = await readConf(ten);
                serialeTemplate = _confLette.seriale_template_chi;
                lstRet = await _chiatable.Where(t=>t.chcodazi != null && t.chcodazi.Equals(ten) &&
                     t.chserial != null && t.chserial.Equals(serialeTemplate)).ToListAsync();
            }
            // Each known tenant writes to its own context, so the lookup context from
            // getChiamateTableByTenant is not reused for the save. A tenant missing from this list
            // falls to default: nothing is filled or saved, and nuovaChiamata stays the empty
            // ChiamateTable made above.
            switch (ten)
            {
                case "LORMEDEX":
                    // Only the first template row is used. With no OrderBy, which row comes first
                    // among duplicates of the serial is left to the database.
                    nuovaChiamata = fillChiamateTableInput(lstRet.FirstOrDefault(), codimp, tecnico, ten, serLetto, progLetto, codice_commessa);
                    // If AddAsync or SaveChangesAsync throws, the using block disposes the
                    // transaction uncommitted, so the insert is rolled back rather than kept.
                    using (var trans = _Lormedex_chiatable.Database.BeginTransaction())
                    {
                        await _Lormedex_chiatable.Chi.AddAsync(nuovaChiamata);
                        await _Lormedex_chiatable.SaveChangesAsync();
                        // Commit must follow SaveChangesAsync. Without it, disposing the
                        // transaction at the end of the using block would undo the insert.
                        trans.Commit();
                    }
                    break;
                case "OBVOVIK2":
                    nuovaChiamata = fillChiamateTableInput(lstRet.FirstOrDefault(), codimp, tecnico, ten, serLetto, progLetto, codice_commessa);
                    using (var trans = _Obvovik_chiatable.Database.BeginTransaction())
                    {
                        await _Obvovik_chiatable.Chi.AddAsync(nuovaChiamata);
                        await _Obvovik_chiatable.SaveChangesAsync();
                        trans.Commit();
                    }
                    break;
                case "LABSE":
                    nuovaChiamata = fillChiamateTableInput(lstRet.FirstOrDefault(), codimp, tecnico, ten, serLetto, progLetto, codice_commessa);
                    using (var trans = _Sicilia_chiatable.Database.BeginTransaction())
                    {
                        await _Sicilia_chiatable.Chi.AddAsync(nuovaChiamata);
                        await _Sicilia_chiatable.SaveChangesAsync();
                        trans.Commit();
                    }
                    break;
                case "DORLELIO00":
                    nuovaChiamata = fillChiamateTableInput(lstRet.FirstOrDefault(), codimp, tecnico, ten, serLetto, progLetto, codice_commessa);
                    using (var trans = _Dorlelio_chiatable.Database.BeginTransaction())
                    {
                        await _Dorlelio_chiatable.Chi.AddAsync(nuovaChiamata);
                        await _Dorlelio_chiatable.SaveChangesAsync();
                        trans.Commit();
                    }
                    break;
                // Here ten is passed to fillChiamateTableInput as "VIRTU", not as ten2, even
                // though the template row came from ten2's company.
                case "VIRTU":
                    nuovaChiamata = fillChiamateTableInput(lstRet.FirstOrDefault(), codimp, tecnico, ten, serLetto, progLetto, codice_commessa);
                    using (var trans = _VT_chiatable.Database.BeginTransaction())
                    {
                        await _VT_chiatable.Chi.AddAsync(nuovaChiamata);
                        await _VT_chiatable.SaveChangesAsync();
                        trans.Commit();
                    }
                    break;
                case "BELRITRO":
                    nuovaChiamata = fillChiamateTableInput(lstRet.FirstOrDefault(), codimp, tecnico, ten, serLetto, progLetto, codice_commessa);
                    using (var trans = _Belritro_chiatable.Database.BeginTransaction())
                    {
                        await _Belritro_chiatable.Chi.AddAsync(nuovaChiamata);
                        await _Belritro_chiatable.SaveChangesAsync();
                        trans.Commit();
                    }
                    break;
                case "DEMO":
                    nuovaChiamata = fillChiamateTableInput(lstRet.FirstOrDefault(), codimp, tecnico, ten, serLetto, progLetto, codice_commessa);
                    using (var trans = _LW_chiatable.Database.BeginTransaction())
                    {
                        await _LW_chiatable.Chi.AddAsync(nuovaChiamata);
                        await _LW_chiatable.SaveChangesAsync();
                        trans.Commit();
                    }
                    break;
                case "A0001":
                    nuovaChiamata = fillChiamateTableInput(lstRet.FirstOrDefault(), codimp, tecnico, ten, serLetto, progLetto, codice_commessa);
                    using (var trans = _Sys_chiatable.Database.BeginTransaction())
                    {
                        await _Sys_chiatable.Chi.AddAsync(nuovaChiamata);
                        await _Sys_chiatable.SaveChangesAsync();
                        trans.Commit();
                    }
                    break;
                // Unknown tenants still reach the read-back below, using the serial of the
                // unfilled ChiamateTable.
                default:
                    break;
            }
            // Like _chiatable, this is chosen by ten. For VIRTU it is the shared table, which is
            // why the filter on the next line also checks ten2.
            _chiamate = getChiamateByTenant(ten);
            // This matches on nuovaChiamata.chserial and, for VIRTU, on the company ten2 too,
            // since VIRTU's companies share one call table.
            var chiamata = _chiamate.Where(x => x.chserial.Equals(nuovaChiamata.chserial) && (ten != "VIRTU" || x.chcodazi == ten2)).FirstOrDefault();
            // FirstOrDefault gives null when no saved row matches, and that null is passed to
            // fillChiamateOut unchanged.
            return fillChiamateOut(chiamata, ten);
        }
    }
}
