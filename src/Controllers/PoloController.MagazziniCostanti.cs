/*
 * Serves two GET endpoints and holds string constant tables for tenant codes, one-letter tenant
 * suffixes, report types and response statuses. ApriMagazzini reads the tenant claim from the
 * token and queries that tenant's warehouses. ElencoRegistrazioni copies the registrations held in
 * _VT_reg into a list, returning failures as a 500.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DalnoVia.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        [HttpGet("ApriMagazzini")]
        public async Task<ActionResult<IEnumerable<Magazzini>>> ApriMagazzini(string token)
        {
            List<Magazzini> Magazz = new List<Magazzini>();
            string tenant = getClaimValueByToken(token, "tenant");
            // A token whose tenant claim equals the Clienti.VT value gets an empty list with
            // status 200, and no warehouse query runs.
            if (tenant.Equals("VIRTU"))
            {
                return Ok(Magazz);
            }
            // The query is stored in the _magazzini field before it runs, so the field keeps the
            // last caller's query; ToListAsync executes it only here.
            _magazzini = getMagazziniByTenant(tenant);
            return await _magazzini.ToListAsync();
        }
        public static class Clienti
        {
            public const string Evredex = "LORMEDEX";
            public const string Priroza = "CALVEBEX";
            public const string Sicilia = "LABSE";
            public const string Discovery = "DISCO";
            public const string Velridor = "VELRIDOR";
            public const string Valrano = "SINER";
            public const string Telvelio = "GITSR";
            public const string Quanevo = "QUANEVO";
            public const string Obvovik = "OBVOVIK2";
            public const string DORLELIO = "DORLELIO00";
            public const string VT = "VIRTU";
            public const string LW = "DEMO";
            public const string Zalvonor = "BELRITRO";
            public const string Calvidor = "A0001";
        }
        /// <summary>
        /// Suffixes are not unique: S is shared by Obvovik, DORLELIO and Sys, and L by Quanevo and
        /// LW, so a suffix cannot be mapped back to one tenant.
        /// </summary>
        public static class suffClienti
        {
            public const string Evredex = "K";
            public const string Priroza = "Y";
            public const string Sicilia = "J";
            public const string Discovery = "Z";
            public const string Velridor = "H";
            public const string Valrano = "Q";
            public const string Telvelio = "G";
            public const string Quanevo = "L";
            public const string Obvovik = "S";
            public const string DORLELIO = "S";
            public const string VT = "V";
            public const string LW = "L";
            public const string Belritro = "T";
            public const string Sys = "S";
        }
        public static class TipoRapportino
        {
            public const string PresaInCarico = "";
            public const string ManutenzioneChiusa = "2";
            public const string ChiamataChiusa = "3";
            public const string ChiamataDaCommessa = "4";
        }

        [HttpGet("ElencoRegistrazioni")]
        public async Task<ActionResult<IEnumerable<Registrazione>>> ElencoRegistrazioni(string key)
        {
            try
            {
                List<Registrazione> ilist = new List<Registrazione>();
                // _VT_regi is overwritten from _VT_reg.Reg on each call, then its items are copied
                // into a new list so the response carries its own list.
                _VT_regi = _VT_reg.Reg;
                foreach (Registrazione reg in _VT_regi)
                {
                    ilist.Add(reg);
                }
                return StatusCode(200, ilist);
            }
            catch (Exception er)
            {
                // Any exception while reading or enumerating becomes a 500 whose body is the
                // exception message prefixed with Errore.
                string Errore = "Errore: " + er.Message;
                return StatusCode(500, Errore);
            }
        }

        /// <summary>
        /// Status codes stored as strings, with the same numbers passed as integers to StatusCode
        /// above.
        /// </summary>
        public static class StatiRisposta
        {
            public const string Ok = "200";
            public const string ErroreInterno = "500";
            public const string OperazioneNonAmmessa = "400";
        }
    }
}
