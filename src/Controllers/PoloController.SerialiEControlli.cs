/*
 * Maps tenant codes to per-tenant Entity Framework tables, then uses those tables to work out next
 * serials and ids and to count or fetch existing calls, reports, maintenance entries and time
 * entries. Tenant codes come from token claims through getClaimValueByToken. VIRTU is sent to its
 * own tables, and several helpers then filter by the tenant2 claim instead. Many helpers first
 * store the chosen table in a shared controller field such as _rapp_new, _chiamate, _manutprog or
 * _prese, so those fields hold whatever table the most recent call selected. The switch lookups
 * shown here return null for a tenant they do not list, and callers must handle that before
 * querying.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading.Tasks;
using DalnoVia.Models;
using Google.Apis.Auth.OAuth2;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.IdentityModel.Tokens;
using Renci.SshNet;
using Renci.SshNet.Sftp;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Returns the installation history table for a tenant. LABSE maps to the _Sicilia context,
        /// so context names do not always match the tenant code.
        /// </summary>
        private DbSet<Sto_Imp> getStoricoImpiantoByTenant(String tenant)
        {
            // A switch on a string uses exact, case-sensitive matching, so "labse" falls through
            // to default and returns null.
            switch (tenant)
            {
                case "LABSE":
                    return _Sicilia_sto_imp.StoImp;
                case "OBVOVIK2":
                    return _Obvovik_sto_imp.StoImp;
                case "DORLELIO00":
                    return _DORLELIO_sto_imp.StoImp;
                case "DEMO":
                    return _LW_sto_imp.StoImp;
                case "BELRITRO":
                    return _Belritro_sto_imp.StoImp;
                case "A0001":
                    return _Sys_sto_imp.StoImp;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the related-companies table. It covers fewer tenants than the other lookups, so
        /// LABSE and A0001 get null here even though they have tables elsewhere.
        /// </summary>
        private DbSet<AziendaRif> getAziendeRifByTenant(String tenant)
        {
            switch (tenant)
            {
                case "DISCO":
                    return _Disco_azi_coll.Azi;
                case "OBVOVIK2":
                    return _Obvovik_azi_coll.Azi;
                case "DORLELIO00":
                    return _DORLELIO_azi_coll.Azi;
                case "DEMO":
                    return _LW_azi_coll.Azi;
                case "BELRITRO":
                    return _Belritro_azi_coll.Azi;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Returns the replacements table for ten tenants. GITSR maps to the _Telvelio context.
        /// Whether replacements may be used at all is decided separately by
        /// checkSostituzioneAbilitata.
        /// </summary>
        private DbSet<Sostituzione> getSostituzioneByTenant(String tenant)
        {
            switch (tenant)
            {
                case "LORMEDEX":
                    return _Lormedex_sostituzioni.Sost;
                case "GITSR":
                    return _Telvelio_sostituzioni.Sost;
                case "QUANEVO":
                    return _Quanevo_sostituzioni.Sost;
                case "DISCO":
                    return _Disco_sostituzioni.Sost;
                case "OBVOVIK2":
                    return _Obvovik_sostituzioni.Sost;
                case "LABSE":
                    return _Sicilia_sostituzioni.Sost;
                case "DORLELIO00":
                    return _DORLELIO_sostituzioni.Sost;
                case "DEMO":
                    return _LW_sostituzioni.Sost;
                case "BELRITRO":
                    return _Belritro_sostituzioni.Sost;
                case "A0001":
                    return _Sys_sostituzioni.Sost;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the calls table. VIRTU is listed here, but getSeriale and checkChiamata* handle
        /// VIRTU through _VT_rapptable rather than through a lookup.
        /// </summary>
        private DbSet<ChiamateTable> getChiamateTableByTenant(String tenant)
        {
            switch (tenant)
            {
                case "LORMEDEX":
                    return _Lormedex_chiatable.Chi;
                case "OBVOVIK2":
                    return _Obvovik_chiatable.Chi;
                case "LABSE":
                    return _Sicilia_chiatable.Chi;
                case "DORLELIO00":
                    return _Dorlelio_chiatable.Chi;
                case "VIRTU":
                    return _VT_chiatable.Chi;
                case "DEMO":
                    return _LW_chiatable.Chi;
                case "BELRITRO":
                    return _Belritro_chiatable.Chi;
                case "A0001":
                    return _Sys_chiatable.Chi;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the serial calls table. Only four tenants are mapped, and every other tenant
        /// gets null.
        /// </summary>
        private DbSet<ChiamataSeriale> getChiamateSerialeByTenant(String tenant)
        {
            switch (tenant)
            {
                case "LORMEDEX":
                    return _Lormedex_chiaser.Seriali;
                case "OBVOVIK2":
                    return _Obvovik_chiaser.Seriali;
                case "LABSE":
                    return _Sicilia_chiaser.Seriali;
                case "DORLELIO00":
                    return _DORLELIO_chiaser.Seriali;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the progressive-number table for three tenants only. Its element type, Prog,
        /// differs from the Prog2 used by getCpwarnByTenant.
        /// </summary>
        private DbSet<Prog> getChiamateProgressiviByTenant(string tenant)
        {
            switch (tenant)
            {
                case "LORMEDEX":
                    return _Lormedex_chiaprog.Progressivi;
                case "LABSE":
                    return _Sicilia_chiaprog.Progressivi;
                case "OBVOVIK2":
                    return _Obvovik_chiaprog.Progressivi;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns the Prog2 progressive table for six tenants, keyed through the _cpwarn contexts.
        /// </summary>
        private DbSet<Prog2> getCpwarnByTenant(string tenant)
        {
            switch (tenant)
            {
                case "LABSE":
                    return _Sicilia_cpwarn.Progressivi;
                case "OBVOVIK2":
                    return _Obvovik_cpwarn.Progressivi;
                case "DORLELIO00":
                    return _DORLELIO_cpwarn.Progressivi;
                case "DEMO":
                    return _LW_cpwarn.Progressivi;
                case "BELRITRO":
                    return _Belritro_cpwarn.Progressivi;
                case "A0001":
                    return _Sys_cpwarn.Progressivi;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Lists the tenants where replacements are enabled. DORLELIO00 has a replacements table in
        /// getSostituzioneByTenant but is not enabled here.
        /// </summary>
        private bool checkSostituzioneAbilitata(string tenant)
        {
            // Any tenant not listed, including a null code, takes default and returns false.
            switch (tenant)
            {
                case "LORMEDEX": return true;
                case "GITSR": return true;
                case "QUANEVO": return true;
                case "DISCO": return true;
                case "OBVOVIK2": return true;
                case "LABSE": return true;
                case "DEMO": return true;
                case "BELRITRO": return true;
                case "A0001": return true;
                default: return false;
            }
        }

        /// <summary>
        /// Builds the next report serial for the token's tenant. It reads the highest existing
        /// serial that contains the tenant's letter, then passes it to getNewSerialeRapportino, or
        /// returns the letter followed by nine zeros when no such serial exists.
        /// </summary>
        private async Task<string> getSeriale(string token)
        {
            string seriale = string.Empty;
            string ten = getClaimValueByToken(token, "tenant");
            string ten2 = getClaimValueByToken(token, "tenant2");
            // VIRTU reports live in _VT_rapptable. Every other tenant goes through
            // getRappNewByTenant, and both branches overwrite the shared _rapp_new field.
            if (ten == "VIRTU")
            {
                _rapp_new = _VT_rapptable.Rapps;
            }
            else
            {
                _rapp_new = getRappNewByTenant(ten);
            }
            string suff_rapp = string.Empty;
            string primo_seriale = string.Empty;
            // The letter marks the tenant's serial range and must match the letter that
            // getNewSerialeRapportino prepends. Several tenants share the same letter, for example
            // "S" for OBVOVIK2, DORLELIO00 and A0001, and "L" for QUANEVO and DEMO.
            switch (ten)
            {
                case "DISCO":
                    suff_rapp = "Z";
                    primo_seriale = suff_rapp + "000000000";
                    break;
                case "LORMEDEX":
                    suff_rapp = "K";
                    primo_seriale = suff_rapp + "000000000";
                    break;
                case "CALVEBEX":
                    suff_rapp = "Y";
                    primo_seriale = suff_rapp + "000000000";
                    break;
                case "LABSE":
                    suff_rapp = "J";
                    primo_seriale = suff_rapp + "000000000";
                    break;
                case "VELRIDOR":
                    suff_rapp = "H";
                    primo_seriale = suff_rapp + "000000000";
                    break;
                case "SINER":
                    suff_rapp = "Q";
                    primo_seriale = suff_rapp + "000000000";
                    break;
                case "GITSR":
                    suff_rapp = "G";
                    primo_seriale = suff_rapp + "000000000";
                    break;
                case "QUANEVO":
                    suff_rapp = "L";
                    primo_seriale = suff_rapp + "000000000";
                    break;
                case "OBVOVIK2":
                    suff_rapp = "S";
                    primo_seriale = suff_rapp + "000000000";
                    break;
                case "DORLELIO00":
                    suff_rapp = "S";
                    primo_seriale = suff_rapp + "000000000";
                    break;
                case "VIRTU":
                    suff_rapp = "V";
                    primo_seriale = suff_rapp + "000000000";
                    break;
                case "DEMO":
                    suff_rapp = "L";
                    primo_seriale = suff_rapp + "000000000";
                    break;
                case "BELRITRO":
                    suff_rapp = "T";
                    primo_seriale = suff_rapp + "000000000";
                    break;
                case "A0001":
                    suff_rapp = "S";
                    primo_seriale = suff_rapp + "000000000";
                    break;
            }
            // Task.WhenAll over a single ToListAsync yields a one-element array holding a list of
            // at most one row. Descending string order matches numeric order here because the
            // digits are zero-padded to a fixed width, so "S000000041" sorts above "S000000040".
            var newSerial = await Task.WhenAll(_rapp_new
                     .Where(t => t.seriale_rapportino != null &&
                     t.seriale_rapportino.Contains(suff_rapp))
                      .OrderByDescending(t => t.seriale_rapportino)
                      .Take(1)
                      .ToListAsync());
            var lastSerial = string.Empty;
            // The array from WhenAll has one element, so the loop body runs exactly once and
            // decides between incrementing and starting the range.
            if (newSerial.Any())
            {
                foreach (var n in newSerial)
                {
                    if (n.Count() > 0)
                    {
                        // Example: the latest serial for LABSE is "J000000123", so seriale becomes
                        // "J000000124". With no matching rows, the else branch gives "J000000000".
                        lastSerial = n.First().seriale_rapportino;
                        seriale = getNewSerialeRapportino(lastSerial, ten);
                    }
                    else seriale = primo_seriale;
                }
            }

            return seriale;
        }

        /// <summary>
        /// Returns one more than the highest id in the tenant's time-entry table, or 1 when the
        /// table is empty. For example, if the top id is 57, the method returns 58. It also assigns
        /// the shared _timbr field.
        /// </summary>
        private async Task<int> getNewId(string token)
        {
            var newId = 1;
            string ten = getClaimValueByToken(token, "tenant");
            _timbr = getTimbratureByTenant(ten);

            var timbrTask = await Task.WhenAll(_timbr
            .OrderByDescending(t => t.id)
            .Take(1)
            .ToListAsync());

            // This checks both that the WhenAll array has an element and that the inner list holds
            // a row, so an empty table leaves newId at 1.
            if (timbrTask.Any() && timbrTask.First().Count() > 0)
            {
                foreach (var t in timbrTask)
                {
                    newId = t.First().id;
                }
                newId++;
            }
            return newId;
        }

        /// <summary>
        /// Drops the first character, parses the rest as an int, adds one, pads to nine digits and
        /// puts the tenant letter back in front. Example: "K000000009" gives 9, then 10, then
        /// "000000010", then "K000000010".
        /// </summary>
        private string getNewSerialeRapportino(string lastSerial, string tenant)
        {
            String serial = string.Empty;
            // A null lastSerial leaves cifre empty, and int.Parse then throws FormatException.
            // Non-digit characters after the first one also throw.
            string cifre = lastSerial != null ? lastSerial.Substring(1, lastSerial.Length - 1) : string.Empty;
            var numero = int.Parse(cifre);
            numero++;
            serial = numero.ToString();
            // PadLeft never truncates. Once the count passes 999999999, the digit part grows to
            // ten characters.
            serial = serial.PadLeft(9, '0');

            // The letters must match the ones getSeriale filters on. A tenant missing from this
            // switch gets a bare digit string with no letter.
            switch (tenant)
            {
                case "DISCO":
                    serial = "Z" + serial;
                    break;
                case "LORMEDEX":
                    serial = "K" + serial;
                    break;
                case "CALVEBEX":
                    serial = "Y" + serial;
                    break;
                case "LABSE":
                    serial = "J" + serial;
                    break;
                case "VELRIDOR":
                    serial = "H" + serial;
                    break;
                case "SINER":
                    serial = "Q" + serial;
                    break;
                case "GITSR":
                    serial = "G" + serial;
                    break;
                case "QUANEVO":
                    serial = "L" + serial;
                    break;
                case "OBVOVIK2":
                    serial = "S" + serial;
                    break;
                case "DORLELIO00":
                    serial = "S" + serial;
                    break;
                case "VIRTU":
                    serial = "V" + serial;
                    break;
                case "DEMO":
                    serial = "L" + serial;
                    break;
                case "BELRITRO":
                    serial = "T" + serial;
                    break;
                case "A0001":
                    serial = "S" + serial;
                    break;
            }
            return serial;
        }

        /// <summary>
        /// Reads five characters starting at index 3 (the fourth through eighth characters),
        /// increments them and zero-pads back to five digits after suff. Example: digits "00042"
        /// become suff + "00043". lastSerial must be at least eight characters long, or Substring
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private string getNewSerialeBuono(string lastSerial, string suff)
        {
            String newSerial = string.Empty;
            String cifre = lastSerial.Substring(3, 5);
            var numero = int.Parse(cifre);
            numero++;
            newSerial = numero.ToString();
            newSerial = newSerial.PadLeft(5, '0');
            newSerial = suff + newSerial;

            return newSerial;
        }

        /// <summary>
        /// Uses the same arithmetic and length requirement as getNewSerialeBuono, applied to
        /// whatever serial and prefix the caller supplies.
        /// </summary>
        private string getNewSerialeBuonoMan(string lastSerial, string suff)
        {
            String newSerial = string.Empty;
            String cifre = lastSerial.Substring(3, 5);
            var numero = int.Parse(cifre);
            numero++;
            newSerial = numero.ToString();
            newSerial = newSerial.PadLeft(5, '0');
            newSerial = suff + newSerial;

            return newSerial;
        }

        /// <summary>
        /// Fetches a call by serial within the caller's company and returns the one with the
        /// earliest chdtapp. First throws InvalidOperationException when no call matches.
        /// </summary>
        private async Task<Chiamate> getChiamataBySerial(string ser_chiamata, string token)
        {
            string ten = getClaimValueByToken(token, "tenant");
            // For VIRTU, calls are read from _VT_chia, and chcodazi is compared with the tenant2
            // claim instead of VIRTU.
            if (ten.Equals("VIRTU"))
            {
                ten = getClaimValueByToken(token, "tenant2");
                _chiamate = _VT_chia.Chiamate;
            }
            else
            {
                _chiamate = getChiamateByTenant(ten);
            }

            var chiamateTask = await _chiamate
             .Where(t => t.chserial == ser_chiamata && t.chcodazi == ten)
             .OrderBy(t => t.chdtapp)
             .ToListAsync();

            return chiamateTask.First();
        }

        /// <summary>
        /// Finds the scheduled maintenance matching the company, the trimmed installation code, the
        /// trimmed intervention code and the exact date from the Input. First().First() takes the
        /// single list from WhenAll and then its first row, and throws if nothing matches.
        /// </summary>
        private async Task<Manprog> getManutenzioneByChiave(Input i, string token)
        {
            string ten = getClaimValueByToken(token, "tenant");
            string tccodice = getClaimValueByToken(token, "tccodice");
            _manutprog = getManutenzioniByTenant(ten);
            var manutTask = await Task.WhenAll(_manutprog.Where(t => t.ctcodazi.Equals(ten) && t.ctcodimp.Trim().Equals(i.pimpianto.Trim()) && t.ctcodint.Trim().Equals(i.picodint.Trim()) && t.ctdatpro == i.pidatman)
             .ToListAsync());

            return manutTask.First().First();
        }

        /// <summary>
        /// Uses the same key and lookup as getManutenzioneByChiave, but takes the installation,
        /// intervention code and date from a Prese record.
        /// </summary>
        private async Task<Manprog> getManutenzioneByChiave2(Prese i, string token)
        {
            string ten = getClaimValueByToken(token, "tenant");
            string tccodice = getClaimValueByToken(token, "tccodice");
            _manutprog = getManutenzioniByTenant(ten);
            var manutTask = await Task.WhenAll(_manutprog.Where(t => t.ctcodazi.Equals(ten) && t.ctcodimp.Trim().Equals(i.pimpianto.Trim()) && t.ctcodint.Trim().Equals(i.picodint.Trim()) && t.ctdatpro == i.pidatman)
             .ToListAsync());

            return manutTask.First().First();
        }

        /// <summary>
        /// Uses the same lookup as getManutenzioneByChiave, then copies the voucher serial and
        /// report serial from ingresso onto the returned row.
        /// </summary>
        private async Task<Manprog> getManutenzioneByChiaveOut(Input i, string token, Rapp_New ingresso)
        {
            string ten = getClaimValueByToken(token, "tenant");
            string tccodice = getClaimValueByToken(token, "tccodice");
            _manutprog = getManutenzioniByTenant(ten);
            var manutTask = await Task.WhenAll(_manutprog.Where(t => t.ctcodazi.Equals(ten) && t.ctcodimp.Trim().Equals(i.pimpianto.Trim()) && t.ctcodint.Trim().Equals(i.picodint.Trim()) && t.ctdatpro == i.pidatman)
             .ToListAsync());
            Manprog man = manutTask.First().First();
            man.ser_buono =ingresso.ser_buono;
            man.seriale_rapportino =ingresso.seriale_rapportino;
            return man;
        }

        /// <summary>
        /// Counts reports for a call with the given type whose incarico is "S", and returns 0 when
        /// none exist. For VIRTU, the VT table is used and azienda_impianto is matched against
        /// ten2.
        /// </summary>
        private async Task<int> checkChiamataPresa(string ten, string serChiamata, string tipo,string ten2)
        {
            int trovati = 0;
            if (ten == "VIRTU")
            {
                _rapp_new = _VT_rapptable.Rapps;
                ten = ten2;
            }
            else
            {
                _rapp_new = getRappNewByTenant(ten);
            }
            // Each column is null-checked before Equals, so rows with a missing serial, type or
            // incarico are excluded rather than matched.
            var rappNew = await _rapp_new
                 .Where(t =>
             t.azienda_impianto == ten &&
             t.seriale_chiamata != null &&
                         t.seriale_chiamata.Equals(serChiamata) &&
             t.tipo_rapportino != null &&
                         t.tipo_rapportino.Equals(tipo) &&
             t.incarico != null &&
                         t.incarico.Equals("S"))
                 .ToListAsync();
            if (rappNew.Any())
            {
                trovati = rappNew.Count();
            }
            return trovati;
        }

        /// <summary>
        /// Uses the same VIRTU handling and incarico "S" filter as checkChiamataPresa, but keys on
        /// the report serial and returns the first match or null.
        /// </summary>
        private async Task<Rapp_New> checkChiamataDaRilasciare(string ten, string serRapportino, string tipo,string ten2)
        {
            Rapp_New trovati = null;

            if (ten == "VIRTU")
            {
                _rapp_new = _VT_rapptable.Rapps;
                ten =ten2;
            }
            else
            {
                _rapp_new = getRappNewByTenant(ten);
            }
            var rappNew = await _rapp_new
                 .Where(t =>
            t.azienda_impianto == ten &&
            t.seriale_rapportino != null &&
                        t.seriale_rapportino.Equals(serRapportino) &&
            t.tipo_rapportino != null &&
                        t.tipo_rapportino.Equals(tipo) &&
            t.incarico != null &&
                        t.incarico.Equals("S"))
                 .ToListAsync();
            if (rappNew.Any())
            {
                trovati = rappNew.First();
            }
            return trovati;
        }

        /// <summary>
        /// Counts reports of the given type for a call whose rifiutata flag is "S". Here incarico
        /// only has to be non-null, not "S".
        /// </summary>
        private async Task<int> checkChiamataRifiutata(string ten, string serChiamata, string tipo,string ten2)
        {
            int trovati = 0;
            if (ten == "VIRTU")
            {
                _rapp_new = _VT_rapptable.Rapps;
                ten =ten2;
            }
            else
            {
                _rapp_new = getRappNewByTenant(ten);
            }
            var rappNew = await _rapp_new
                 .Where(t =>
            t.azienda_impianto == ten &&
            t.seriale_chiamata != null &&
                        t.seriale_chiamata.Equals(serChiamata) &&
            t.tipo_rapportino != null &&
                        t.tipo_rapportino.Equals(tipo) &&
            t.incarico != null &&
                        t.rifiutata.Equals("S"))
                 .ToListAsync();
            if (rappNew.Any())
            {
                trovati = rappNew.Count();
            }
            return trovati;
        }

        /// <summary>
        /// Counts reports for a call whose type is "3" or "4", with no condition on incarico. The
        /// tipo argument plays no part in the filter.
        /// </summary>
        private async Task<int> checkChiamataChiusa(string ten, string serChiamata, string tipo,string ten2)
        {
            int trovati = 0;

            if (ten.Equals("VIRTU"))
            {
                _rapp_new = _VT_rapptable.Rapps;
                ten = ten2;
            }
            else
            {
                _rapp_new = getRappNewByTenant(ten);
            }
            var rappNew = await _rapp_new
                 .Where(t =>
            t.azienda_impianto == ten &&
            t.seriale_chiamata != null &&
                        t.seriale_chiamata.Equals(serChiamata) &&
            t.tipo_rapportino != null &&
                        ( t.tipo_rapportino.Equals("3") ||  t.tipo_rapportino.Equals("4") ))
                 .ToListAsync();
            if (rappNew.Any())
            {
                trovati = rappNew.Count();
            }
            return trovati;
        }

        /// <summary>
        /// Counts entries for the same technician, company, job order, day and times; a nonzero
        /// result means the entry is already recorded. The null check skips rows with no technician.
        /// </summary>
        private async Task<int> checkTimbraturaPresente(string ten, Timbratura model)
        {
            int trovati = 0;

            var timbr = getTimbratureByTenant(ten);//sostituzione della variabile di classe con una variabile interna, così evito accavallamenti tra chiamate differenti
            var timbrTaks = await timbr
                .Where(t =>
            t.tecnico != null &&
                        t.tecnico == model.tecnico &&
                        t.azienda == model.azienda && t.commessa == model.commessa &&
                        t.data_timbratura == model.data_timbratura &&
                        t.ora_ini == model.ora_ini && t.min_ini == model.min_ini &&
                        t.ora_fin == model.ora_fin && t.min_fin == model.min_fin)
                .ToListAsync();
            if (timbrTaks.Any())
            {
                trovati = timbrTaks.Count();
            }
            return trovati;

        }

        /// <summary>
        /// Counts Prese rows for the same company, installation, intervention code and maintenance
        /// date. A count above zero means the maintenance is already taken. This method assigns the
        /// shared _prese field.
        /// </summary>
        private async Task<int> checkManutenzionePresaInCarico(string ten, string impianto, string codint, Nullable<DateTime> dataMan)
        {
            int trovati = 0;
            _prese = getPreseByTenant(ten);
            var preseTask = await _prese
                .Where(t =>
            t.picodazi.Equals(ten) &&
                        t.pimpianto.Equals(impianto) &&
            t.picodint.Equals(codint) &&
            t.pidatman == dataMan)
                .ToListAsync();
            if (preseTask.Any())
            {
                trovati = preseTask.Count();
            }
            return trovati;
        }

        /// <summary>
        /// Applies the same filter as checkManutenzionePresaInCarico but returns the first matching
        /// Prese row, or null when there is none.
        /// </summary>
        private async Task<Prese> checkManutenzioneDaRilasciare(string ten, string impianto, string codint, Nullable<DateTime> dataMan)
        {
            Prese p = null;
            _prese = getPreseByTenant(ten);
            var preseTask = await _prese
                .Where(t =>
            t.picodazi.Equals(ten) &&
                        t.pimpianto.Equals(impianto) &&
            t.picodint.Equals(codint) &&
            t.pidatman == dataMan)
                .ToListAsync();
            if (preseTask.Any())
            {
                p = preseTask.First();
            }
            return p;
        }

    }
}
