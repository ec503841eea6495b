/*
 * Resolves per-company settings and per-company data sets for this controller. readConf builds one
 * settings object for a company code from the shared configuration context, filling unset values
 * with defaults. getClaimValueByToken reads one named claim out of a JWT string. Every other
 * method maps a company code to the DbSet for one kind of record, taken from a separate context
 * field per company, and returns null for any code it does not serve. None of these lookups runs a
 * query; they only choose which set the caller will query, and each record type serves a different
 * group of codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DalnoVia.Models;
using DalnoVia.Services;
using Cronos;
using FirebaseAdmin.Messaging;
using Google.Apis.Auth;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Loads the settings for company code ten and returns a filled Configurazioni. Text fields
        /// are trimmed, and unset nullable fields get a fixed default. Most flags default to true,
        /// a few to false, and the numbers to 0 or 100. The result is never null, even for an
        /// unknown code.
        /// </summary>
        private async Task<Configurazioni> readConf(string ten)
        {
            // If no row matches, this object is returned untouched, with whatever the
            // Configurazioni type itself initialises, so the defaults assigned in the loop below
            // do not apply in that case.
            Configurazioni conf = new Configurazioni();
            var lista = new List<Configurazioni>();

            // When the configuration context or its set is null, lista stays empty and the method
            // falls through to return the bare object instead of throwing.
            if (_config != null && _config.conf != null)
            {
                // The code is passed to the query as given, with no trimming or case change on
                // this side, and every matching row is loaded into memory.
                lista = await _config.conf.Where(t => t.azienda == ten).ToListAsync();
            }

            // Each row overwrites every field of conf. With two rows for the same code, the values
            // of the one enumerated last win, and no ordering is applied to decide which that is.
            foreach (var c in lista)
            {
                // A null text column becomes an empty string and any other value is trimmed, so "
                // ABC " is stored as "ABC". The same rule is used for the other trimmed text
                // fields below.
                conf.azienda = c.azienda != null ? c.azienda.Trim() : string.Empty;
                conf.prefisso_buoni_chia = c.prefisso_buoni_chia != null ? c.prefisso_buoni_chia.Trim() : string.Empty;
                conf.prefisso_buoni_man = c.prefisso_buoni_man != null ? c.prefisso_buoni_man.Trim() : string.Empty;
                conf.path_buoni = c.path_buoni != null ? c.path_buoni.Trim() : string.Empty;
                conf.ftp_url = c.ftp_url != null ? c.ftp_url.Trim() : string.Empty;
                conf.ftp_usr = c.ftp_usr != null ? c.ftp_usr.Trim() : string.Empty;
                conf.ftp_pwd = c.ftp_pwd != null ? c.ftp_pwd.Trim() : string.Empty;
                conf.listino = c.listino != null ? c.listino.Trim() : string.Empty;

                // A null flag counts as enabled. For abilita_naviga, null becomes true while a
                // stored false stays false, so a feature is only off when the row says so
                // explicitly.
                conf.abilita_naviga = c.abilita_naviga.HasValue ? c.abilita_naviga : true;
                conf.abilita_telefona = c.abilita_telefona.HasValue ? c.abilita_telefona : true;
                conf.abilita_chiamate = c.abilita_chiamate.HasValue ? c.abilita_chiamate : true;
                conf.abilita_manutenzioni = c.abilita_manutenzioni.HasValue ? c.abilita_manutenzioni : true;
                conf.abilita_barcode = c.abilita_barcode.HasValue ? c.abilita_barcode : true;

                // The call actions use the same rule. Accept, reject, close, sign and save, in
                // their barcode and offline variants, are all enabled unless the row stores false.
                conf.chiamate_accetta = c.chiamate_accetta.HasValue ? c.chiamate_accetta : true;
                conf.chiamate_accetta_barcode = c.chiamate_accetta_barcode.HasValue ? c.chiamate_accetta_barcode : true;
                conf.chiamate_accetta_offline = c.chiamate_accetta_offline.HasValue ? c.chiamate_accetta_offline : true;
                conf.chiamate_rifiuta = c.chiamate_rifiuta.HasValue ? c.chiamate_rifiuta : true;
                conf.chiamate_rifiuta_barcode = c.chiamate_rifiuta_barcode.HasValue ? c.chiamate_rifiuta_barcode : true;
                conf.chiamate_rifiuta_offline = c.chiamate_rifiuta_offline.HasValue ? c.chiamate_rifiuta_offline : true;
                conf.chiamate_chiudi_barcode = c.chiamate_chiudi_barcode.HasValue ? c.chiamate_chiudi_barcode : true;
                conf.chiamate_firma_barcode = c.chiamate_firma_barcode.HasValue ? c.chiamate_firma_barcode : true;
                conf.chiamate_chiudi_salva_barcode = c.chiamate_chiudi_salva_barcode.HasValue ? c.chiamate_chiudi_salva_barcode : true;
                conf.chiamate_chiudi_salva_offline = c.chiamate_chiudi_salva_offline.HasValue ? c.chiamate_chiudi_salva_offline : true;

                // The maintenance actions mirror the call actions above, and a null value again
                // means enabled.
                conf.manutenzioni_accetta = c.manutenzioni_accetta.HasValue ? c.manutenzioni_accetta : true;
                conf.manutenzioni_rifiuta = c.manutenzioni_rifiuta.HasValue ? c.manutenzioni_rifiuta : true;
                conf.manutenzioni_accetta_barcode = c.manutenzioni_accetta_barcode.HasValue ? c.manutenzioni_accetta_barcode : true;
                conf.manutenzioni_accetta_offline = c.manutenzioni_accetta_offline.HasValue ? c.manutenzioni_accetta_offline : true;
                conf.manutenzioni_chiudi_barcode = c.manutenzioni_chiudi_barcode.HasValue ? c.manutenzioni_chiudi_barcode : true;
                conf.manutenzioni_firma_barcode = c.manutenzioni_firma_barcode.HasValue ? c.manutenzioni_firma_barcode : true;
                conf.manutenzioni_chiudi_salva_barcode = c.manutenzioni_chiudi_salva_barcode.HasValue ? c.manutenzioni_chiudi_salva_barcode : true;
                conf.manutenzioni_chiudi_salva_offline = c.manutenzioni_chiudi_salva_offline.HasValue ? c.manutenzioni_chiudi_salva_offline : true;
                conf.manutenzioni_rifiuta_barcode = c.manutenzioni_rifiuta_barcode.HasValue ? c.manutenzioni_rifiuta_barcode : true;

                // These flags, down to storico_impianto, also default to true when null, except
                // for the two numeric fields in between.
                conf.dpi_checkbox = c.dpi_checkbox.HasValue ? c.dpi_checkbox : true;
                conf.anagrafica = c.anagrafica.HasValue ? c.anagrafica : true;
                conf.stato_finale = c.stato_finale.HasValue ? c.stato_finale : true;
                conf.descrizione_intervento = c.descrizione_intervento.HasValue ? c.descrizione_intervento : true;
                conf.composizione_impianto = c.composizione_impianto.HasValue ? c.composizione_impianto : true;
                conf.note_intervento = c.note_intervento.HasValue ? c.note_intervento : true;
                conf.esito_intervento = c.esito_intervento.HasValue ? c.esito_intervento : true;
                conf.ora_inizio_fine = c.ora_inizio_fine.HasValue ? c.ora_inizio_fine : true;
                conf.materiali = c.materiali.HasValue ? c.materiali : true;
                conf.diritto_chiamata = c.diritto_chiamata.HasValue ? c.diritto_chiamata : true;
                conf.manodopera = c.manodopera.HasValue ? c.manodopera : true;
                conf.spese_viaggio = c.spese_viaggio.HasValue ? c.spese_viaggio : true;
                conf.tipo_pagamento = c.tipo_pagamento.HasValue ? c.tipo_pagamento : true;
                conf.note_pagamento = c.note_pagamento.HasValue ? c.note_pagamento : true;
                conf.causale = c.causale.HasValue ? c.causale : true;
                conf.time_sheet = c.time_sheet.HasValue ? c.time_sheet : true;
                conf.time_sheet_offline = c.time_sheet_offline.HasValue ? c.time_sheet_offline : true;
                // The hourly cost falls back to 0 when unset, so a missing value gives a zero cost
                // rather than an error.
                conf.costo_orario = c.costo_orario.HasValue ? c.costo_orario : 0;
                // A missing FTP port becomes 0, not a standard FTP port number.
                conf.ftp_port = c.ftp_port.HasValue ? c.ftp_port : 0;
                conf.storico = c.storico.HasValue ? c.storico : true;
                conf.storico_tecnico = c.storico_tecnico.HasValue ? c.storico_tecnico : true;
                conf.storico_interventi = c.storico_interventi.HasValue ? c.storico_interventi : true;
                conf.storico_impianto = c.storico_impianto.HasValue ? c.storico_impianto : true;
                conf.ricerca_impianti = c.ricerca_impianti.HasValue ? c.ricerca_impianti : true;
                conf.ora_inizio_fine_automatica = c.ora_inizio_fine_automatica.HasValue ? c.ora_inizio_fine_automatica : true;
                conf.stampa_orario = c.stampa_orario.HasValue ? c.stampa_orario : true;
                // The print header follows the text rule: null becomes an empty string, and
                // anything else is trimmed.
                conf.intestazione_stampa = c.intestazione_stampa != null ? c.intestazione_stampa.Trim() : string.Empty;
                // This field falls back to the number 0 rather than to a boolean, unlike the
                // abilita_ flags above.
                conf.abilita_inserimento_chiamate = c.abilita_inserimento_chiamate.HasValue ? c.abilita_inserimento_chiamate : 0;
                // This text field is not trimmed, unlike the others, so any padding stored in the
                // column is kept. Only null is turned into an empty string.
                conf.seriale_template_chi = c.seriale_template_chi != null ? c.seriale_template_chi : string.Empty;
                // Defaults to false, the opposite of most flags here, so editing the report date
                // stays off unless the row enables it.
                conf.abilita_data_rapp_edit = c.abilita_data_rapp_edit.HasValue ? c.abilita_data_rapp_edit : false;
                // An unset number of decimals becomes 0.
                conf.numeri_decimali = c.numeri_decimali.HasValue ? c.numeri_decimali : 0;
                // An unset record limit becomes 100. A stored 0 is kept as 0, because only null
                // triggers the default.
                conf.max_record = c.max_record.HasValue ? c.max_record : 100;
                // Prices are shown when the column is null.
                conf.prezzi_visibili = c.prezzi_visibili.HasValue ? c.prezzi_visibili : true;
                // Defaults to false like abilita_data_rapp_edit, so the extra product description
                // is hidden unless set.
                conf.desc_supp_prodotti_visibile = c.desc_supp_prodotti_visibile.HasValue ? c.desc_supp_prodotti_visibile : false;
                // Trimmed like the other text fields, with null giving an empty string.
                conf.azienda_adhoc = c.azienda_adhoc != null ? c.azienda_adhoc.Trim() : string.Empty;
            }
            // Returned after the last row has been applied, or untouched when no row matched.
            return conf;
        }

        /// <summary>
        /// Returns the value of the first claim whose type equals claimName in the given token
        /// string. It does this by parsing the token and searching its claims.
        /// </summary>
        private string getClaimValueByToken(string token, string claimName)
        {
            string ret = string.Empty;
            // A new handler is created on each call, so no parsing state is shared between
            // requests.
            var handler = new System.IdentityModel.Tokens.Jwt.JwtSecurityTokenHandler();

            // ReadJwtToken throws if the string is null, empty or not a well-formed compact JWT,
            // so a bad token surfaces as an exception to the caller.
            var jwt = handler.ReadJwtToken(token);

            if (jwt != null)
            {
                // First throws InvalidOperationException when no claim has that type. When several
                // do, the first one in the token wins. The type is compared exactly and
                // case-sensitively against the names in the token payload.
                ret = jwt.Claims.First(claim => claim.Type == claimName).Value;
            }

            return ret;
        }

        /// <summary>
        /// Maps a company code to its technicians set. This lookup serves 14 codes, more than any
        /// other in this file, and is the only one that covers every code used anywhere here.
        /// </summary>
        private DbSet<Tecnici> getTecniciByTenant(string tenant)
        {
            DbSet<Tecnici> tecnici;

            // The case labels are company codes, not context names. Several codes point at
            // contexts with different names, such as LABSE to _Sicilia and SINER to _Valrano. A
            // code must be added to every lookup below that should serve it.
            switch (tenant)
            {

                case "CALVEBEX":
                    tecnici = _Calvebex_tecnici.Tecnici;
                    break;

                case "LORMEDEX":
                    tecnici = _Lormedex_tecnici.Tecnici;
                    break;

                case "LABSE":
                    tecnici = _Sicilia_tecnici.Tecnici;
                    break;

                case "DISCO":
                    tecnici = _Disco_tecnici.Tecnici;
                    break;

                case "VELRIDOR":
                    tecnici = _Velridor_tecnici.Tecnici;
                    break;

                case "SINER":
                    tecnici = _Valrano_tecnici.Tecnici;
                    break;

                case "GITSR":
                    tecnici = _Telvelio_tecnici.Tecnici;
                    break;

                case "QUANEVO":
                    tecnici = _Quanevo_tecnici.Tecnici;
                    break;

                case "OBVOVIK2":
                    tecnici = _Obvovik_tecnici.Tecnici;
                    break;

                case "DORLELIO00":
                    tecnici = _Dorlelio_tecnici.Tecnici;
                    break;

                // VIRTU reads from the _VT_ contexts. In this method that context's set is named
                // _VT_tec.
                case "VIRTU":
                    tecnici = _VT_tec.Tecnici;
                    break;

                // DEMO is served from the _LW_ contexts in every lookup that lists it.
                case "DEMO":
                    tecnici = _LW_tecnici.Tecnici;
                    break;

                case "BELRITRO":
                    tecnici = _Belritro_tecnici.Tecnici;
                    break;

                // A0001 is served from the _Sys_ contexts in every lookup that lists it.
                case "A0001":
                    tecnici = _Sys_tecnici.Tecnici;
                    break;
                // A string switch compares exactly, so "labse" or "LABSE " with a trailing space
                // also lands here and yields null.
                default:
                    tecnici = null;
                    break;
            }

            return tecnici;
        }

        /// <summary>
        /// Maps a company code to its report set. Twelve codes are served. SINER and VIRTU, which
        /// have technicians, fall to null here.
        /// </summary>
        private DbSet<Rapp_New> getRappNewByTenant(string tenant)
        {
            DbSet<Rapp_New> rapps;

            switch (tenant)
            {

                case "CALVEBEX":
                    rapps = _Calvebex_rapp.Rapps;
                    break;

                case "LORMEDEX":
                    rapps = _Lormedex_rapp.Rapps;
                    break;

                case "LABSE":
                    rapps = _Sicilia_rapp.Rapps;
                    break;

                case "DISCO":
                    rapps = _Disco_rapp.Rapps;
                    break;

                case "VELRIDOR":
                    rapps = _Velridor_rapp.Rapps;
                    break;

                // GITSR is served from the _Telvelio contexts in every lookup that lists it.
                case "GITSR":
                    rapps = _Telvelio_rapp.Rapps;
                    break;

                case "QUANEVO":
                    rapps = _Quanevo_rapp.Rapps;
                    break;

                case "OBVOVIK2":
                    rapps = _Obvovik_rapp.Rapps;
                    break;

                case "DORLELIO00":
                    rapps = _Dorlelio_rapp.Rapps;
                    break;

                case "DEMO":
                    rapps = _LW_rapp.Rapps;
                    break;

                case "BELRITRO":
                    rapps = _Belritro_rapp.Rapps;
                    break;

                case "A0001":
                    rapps = _Sys_rapp.Rapps;
                    break;

                // An unlisted code returns null, and the caller must check for it before querying.
                default:
                    rapps = null;
                    break;
            }

            return rapps;
        }

        /// <summary>
        /// Maps a company code to its calls set. Thirteen codes are served, the twelve of
        /// getRappNewByTenant plus VIRTU. SINER still gets null.
        /// </summary>
        private DbSet<Chiamate> getChiamateByTenant(string tenant)
        {
            DbSet<Chiamate> chiamate;

            switch (tenant)
            {

                case "CALVEBEX":
                    chiamate = _Calvebex_calltec.Chiamate;
                    break;

                case "LORMEDEX":
                    chiamate = _Lormedex_calltec.Chiamate;
                    break;

                case "LABSE":
                    chiamate = _Sicilia_calltec.Chiamate;
                    break;

                case "DISCO":
                    chiamate = _Disco_calltec.Chiamate;
                    break;

                case "VELRIDOR":
                    chiamate = _Velridor_calltec.Chiamate;
                    break;

                case "GITSR":
                    chiamate = _Telvelio_calltec.Chiamate;
                    break;

                case "QUANEVO":
                    chiamate = _Quanevo_calltec.Chiamate;
                    break;

                case "OBVOVIK2":
                    chiamate = _Obvovik_calltec.Chiamate;
                    break;

                case "DORLELIO00":
                    chiamate = _Dorlelio_calltec.Chiamate;
                    break;

                // VIRTU's calls come from a context named _VT_chia, not from a _calltec context.
                case "VIRTU":
                    chiamate = _VT_chia.Chiamate;
                    break;

                case "DEMO":
                    chiamate = _LW_calltec.Chiamate;
                    break;

                case "BELRITRO":
                    chiamate = _Belritro_calltec.Chiamate;
                    break;

                case "A0001":
                    chiamate = _Sys_calltec.Chiamate;
                    break;
                default:
                    chiamate = null;
                    break;
            }

            return chiamate;
        }

        /// <summary>
        /// Maps a company code to its closures set. It serves the same 13 codes as
        /// getChiamateByTenant, so closures are available exactly where calls are.
        /// </summary>
        private DbSet<Chiusure> getChiusureByTenant(string tenant)
        {
            DbSet<Chiusure> chiusure;

            switch (tenant)
            {

                case "CALVEBEX":
                    chiusure = _Calvebex_chiu.Chiusure;
                    break;

                case "LORMEDEX":
                    chiusure = _Lormedex_chiu.Chiusure;
                    break;

                case "LABSE":
                    chiusure = _Sicilia_chiu.Chiusure;
                    break;

                case "DISCO":
                    chiusure = _Disco_chiu.Chiusure;
                    break;

                case "VELRIDOR":
                    chiusure = _Velridor_chiu.Chiusure;
                    break;

                case "GITSR":
                    chiusure = _Telvelio_chiu.Chiusure;
                    break;

                case "QUANEVO":
                    chiusure = _Quanevo_chiu.Chiusure;
                    break;

                case "OBVOVIK2":
                    chiusure = _Obvovik_chiu.Chiusure;
                    break;

                case "DORLELIO00":
                    chiusure = _Dorlelio_chiu.Chiusure;
                    break;

                // The VIRTU context exposes this set as Chiu rather than Chiusure, though the
                // entity type is the same.
                case "VIRTU":
                    chiusure = _VT_chiu.Chiu;
                    break;

                case "DEMO":
                    chiusure = _LW_chiu.Chiusure;
                    break;

                case "BELRITRO":
                    chiusure = _Belritro_chiu.Chiusure;
                    break;

                case "A0001":
                    chiusure = _Sys_chiu.Chiusure;
                    break;
                default:
                    chiusure = null;
                    break;
            }

            return chiusure;
        }

        /// <summary>
        /// Maps a company code to its scheduled maintenance set. It serves the same 12 codes as
        /// getRappNewByTenant, so VIRTU gets null here even though it has calls and closures.
        /// </summary>
        private DbSet<Manprog> getManutenzioniByTenant(string tenant)
        {
            DbSet<Manprog> manutenzioni;

            switch (tenant)
            {

                case "CALVEBEX":
                    manutenzioni = _Calvebex_mp.Manutenzioni;
                    break;

                case "LORMEDEX":
                    manutenzioni = _Lormedex_mp.Manutenzioni;
                    break;

                case "LABSE":
                    manutenzioni = _Sicilia_mp.Manutenzioni;
                    break;

                case "DISCO":
                    manutenzioni = _Disco_mp.Manutenzioni;
                    break;

                case "VELRIDOR":
                    manutenzioni = _Velridor_mp.Manutenzioni;
                    break;

                case "GITSR":
                    manutenzioni = _Telvelio_mp.Manutenzioni;
                    break;

                case "QUANEVO":
                    manutenzioni = _Quanevo_mp.Manutenzioni;
                    break;

                case "OBVOVIK2":
                    manutenzioni = _Obvovik_mp.Manutenzioni;
                    break;

                // From here on the DORLELIO00 contexts use the _DORLELIO prefix, while the four lookups
                // above use _Dorlelio.
                case "DORLELIO00":
                    manutenzioni = _DORLELIO_mp.Manutenzioni;
                    break;

                case "DEMO":
                    manutenzioni = _LW_mp.Manutenzioni;
                    break;

                case "BELRITRO":
                    manutenzioni = _Belritro_mp.Manutenzioni;
                    break;

                case "A0001":
                    manutenzioni = _Sys_mp.Manutenzioni;
                    break;
                default:
                    manutenzioni = null;
                    break;
            }

            return manutenzioni;
        }

        /// <summary>
        /// Maps a company code to its Prese set. It serves the same 12 codes as
        /// getManutenzioniByTenant, using _DORLELIO for DORLELIO00.
        /// </summary>
        private DbSet<Prese> getPreseByTenant(string tenant)
        {
            DbSet<Prese> prese;

            switch (tenant)
            {

                case "CALVEBEX":
                    prese = _Calvebex_prese.Prese;
                    break;

                case "LORMEDEX":
                    prese = _Lormedex_prese.Prese;
                    break;

                case "LABSE":
                    prese = _Sicilia_prese.Prese;
                    break;

                case "DISCO":
                    prese = _Disco_prese.Prese;
                    break;

                case "VELRIDOR":
                    prese = _Velridor_prese.Prese;
                    break;

                case "GITSR":
                    prese = _Telvelio_prese.Prese;
                    break;

                case "QUANEVO":
                    prese = _Quanevo_prese.Prese;
                    break;

                case "OBVOVIK2":
                    prese = _Obvovik_prese.Prese;
                    break;

                case "DORLELIO00":
                    prese = _DORLELIO_prese.Prese;
                    break;

                case "DEMO":
                    prese = _LW_prese.Prese;
                    break;

                case "BELRITRO":
                    prese = _Belritro_prese.Prese;
                    break;

                case "A0001":
                    prese = _Sys_prese.Prese;
                    break;
                default:
                    prese = null;
                    break;
            }

            return prese;
        }

        /// <summary>
        /// Maps a company code to its report history set. The case order differs from the lookups
        /// above, but it serves the same 12 codes, with SINER and VIRTU getting null.
        /// </summary>
        private DbSet<Sto_Rapp> getSto_RappByTenant(string tenant)
        {
            DbSet<Sto_Rapp> sto_rapp;

            switch (tenant)
            {

                case "LABSE":
                    sto_rapp = _Sicilia_sto_rapp.StoRapp;
                    break;

                case "DISCO":
                    sto_rapp = _Disco_sto_rapp.StoRapp;
                    break;

                case "LORMEDEX":
                    sto_rapp = _Lormedex_sto_rapp.StoRapp;
                    break;
                case "CALVEBEX":
                    sto_rapp = _Calvebex_sto_rapp.StoRapp;
                    break;

                case "VELRIDOR":
                    sto_rapp = _Velridor_sto_rapp.StoRapp;
                    break;

                case "GITSR":
                    sto_rapp = _Telvelio_sto_rapp.StoRapp;
                    break;

                case "QUANEVO":
                    sto_rapp = _Quanevo_sto_rapp.StoRapp;
                    break;

                case "OBVOVIK2":
                    sto_rapp = _Obvovik_sto_rapp.StoRapp;
                    break;

                case "DORLELIO00":
                    sto_rapp = _DORLELIO_sto_rapp.StoRapp;
                    break;

                case "DEMO":
                    sto_rapp = _LW_sto_rapp.StoRapp;
                    break;

                case "BELRITRO":
                    sto_rapp = _Belritro_sto_rapp.StoRapp;
                    break;

                case "A0001":
                    sto_rapp = _Sys_sto_rapp.StoRapp;
                    break;

                default:
                    sto_rapp = null;
                    break;
            }

            return sto_rapp;
        }

        /// <summary>
        /// Maps a company code to its customer registry set. It serves the same 12 codes as
        /// getSto_RappByTenant.
        /// </summary>
        private DbSet<Anag> getClientiByTenant(string tenant)
        {
            DbSet<Anag> clienti;

            switch (tenant)
            {

                case "LABSE":
                    clienti = _Sicilia_clienti.Clienti;
                    break;

                case "DISCO":
                    clienti = _Disco_clienti.Clienti;
                    break;

                case "CALVEBEX":
                    clienti = _Calvebex_clienti.Clienti;
                    break;

                case "LORMEDEX":
                    clienti = _Lormedex_clienti.Clienti;
                    break;

                case "VELRIDOR":
                    clienti = _Velridor_clienti.Clienti;
                    break;

                case "GITSR":
                    clienti = _Telvelio_clienti.Clienti;
                    break;

                case "QUANEVO":
                    clienti = _Quanevo_clienti.Clienti;
                    break;

                case "OBVOVIK2":
                    clienti = _Obvovik_clienti.Clienti;
                    break;

                case "DORLELIO00":
                    clienti = _DORLELIO_clienti.Clienti;
                    break;

                case "DEMO":
                    clienti = _LW_clienti.Clienti;
                    break;

                case "BELRITRO":
                    clienti = _Belritro_clienti.Clienti;
                    break;

                case "A0001":
                    clienti = _Sys_clienti.Clienti;
                    break;

                default:
                    clienti = null;
                    break;
            }

            return clienti;
        }

        /// <summary>
        /// Maps a company code to its report reason codes. It serves the same 12 codes, so any
        /// company with reports also has reasons available.
        /// </summary>
        private DbSet<Caus_Rapp> getCausaliRappByTenant(string tenant)
        {
            DbSet<Caus_Rapp> causali;

            switch (tenant)
            {

                case "LABSE":
                    causali = _Sicilia_caus_rapp.Causali;
                    break;

                case "DISCO":
                    causali = _Disco_caus_rapp.Causali;
                    break;

                case "CALVEBEX":
                    causali = _Calvebex_caus_rapp.Causali;
                    break;

                case "LORMEDEX":
                    causali = _Lormedex_caus_rapp.Causali;
                    break;

                case "VELRIDOR":
                    causali = _Velridor_caus_rapp.Causali;
                    break;

                case "GITSR":
                    causali = _Telvelio_caus_rapp.Causali;
                    break;

                case "QUANEVO":
                    causali = _Quanevo_caus_rapp.Causali;
                    break;

                case "OBVOVIK2":
                    causali = _Obvovik_caus_rapp.Causali;
                    break;

                case "DORLELIO00":
                    causali = _DORLELIO_caus_rapp.Causali;
                    break;

                case "DEMO":
                    causali = _LW_caus_rapp.Causali;
                    break;

                case "BELRITRO":
                    causali = _Belritro_caus_rapp.Causali;
                    break;

                case "A0001":
                    causali = _Sys_caus_rapp.Causali;
                    break;

                default:
                    causali = null;
                    break;
            }

            return causali;
        }

        /// <summary>
        /// Maps a company code to its payment types set. It serves the same 12 codes as
        /// getCausaliRappByTenant.
        /// </summary>
        private DbSet<Pagam> getPagamentiByTenant(string tenant)
        {
            DbSet<Pagam> pagamenti;

            switch (tenant)
            {

                case "LABSE":
                    pagamenti = _Sicilia_pagam.Pagamenti;
                    break;

                case "DISCO":
                    pagamenti = _Disco_pagam.Pagamenti;
                    break;

                case "CALVEBEX":
                    pagamenti = _Calvebex_pagam.Pagamenti;
                    break;

                case "LORMEDEX":
                    pagamenti = _Lormedex_pagam.Pagamenti;
                    break;

                case "VELRIDOR":
                    pagamenti = _Velridor_pagam.Pagamenti;
                    break;

                case "GITSR":
                    pagamenti = _Telvelio_pagam.Pagamenti;
                    break;

                case "QUANEVO":
                    pagamenti = _Quanevo_pagam.Pagamenti;
                    break;

                case "OBVOVIK2":
                    pagamenti = _Obvovik_pagam.Pagamenti;
                    break;

                case "DORLELIO00":
                    pagamenti = _DORLELIO_pagam.Pagamenti;
                    break;

                case "DEMO":
                    pagamenti = _LW_pagam.Pagamenti;
                    break;

                case "BELRITRO":
                    pagamenti = _Belritro_pagam.Pagamenti;
                    break;

                case "A0001":
                    pagamenti = _Sys_pagam.Pagamenti;
                    break;

                default:
                    pagamenti = null;
                    break;
            }

            return pagamenti;
        }

        /// <summary>
        /// Item stock balances exist only for LABSE, DISCO, OBVOVIK2, DORLELIO00, DEMO, BELRITRO and
        /// A0001. Every other code, including CALVEBEX, LORMEDEX, VELRIDOR, GITSR and QUANEVO, gets
        /// null.
        /// </summary>
        private DbSet<Saldiart> getSaldiartByTenant(string tenant)
        {
            DbSet<Saldiart> saldi;

            switch (tenant)
            {

                case "LABSE":
                    saldi = _Sicilia_saldi.Saldi;
                    break;

                case "DISCO":
                    saldi = _Disco_saldi.Saldi;
                    break;

                case "OBVOVIK2":
                    saldi = _Obvovik_saldi.Saldi;
                    break;

                case "DORLELIO00":
                    saldi = _DORLELIO_saldi.Saldi;
                    break;

                case "DEMO":
                    saldi = _LW_saldi.Saldi;
                    break;

                case "BELRITRO":
                    saldi = _Belritro_saldi.Saldi;
                    break;

                case "A0001":
                    saldi = _Sys_saldi.Saldi;
                    break;

                default:
                    saldi = null;
                    break;
            }

            return saldi;
        }

        /// <summary>
        /// Maps a company code to its plant components set. It serves the same 7 codes as
        /// getSaldiartByTenant, and every other code gets null.
        /// </summary>
        private DbSet<Compo_Impia> getComponentiByTenant(string tenant)
        {
            DbSet<Compo_Impia> componenti;

            switch (tenant)
            {

                case "LABSE":
                    componenti = _Sicilia_comp.Componen;
                    break;

                case "DISCO":
                    componenti = _Disco_comp.Componen;
                    break;

                case "OBVOVIK2":
                    componenti = _Obvovik_comp.Componen;
                    break;

                case "DORLELIO00":
                    componenti = _DORLELIO_comp.Componen;
                    break;

                case "DEMO":
                    componenti = _LW_comp.Componen;
                    break;

                case "BELRITRO":
                    componenti = _Belritro_comp.Componen;
                    break;

                case "A0001":
                    componenti = _Sys_comp.Componen;
                    break;

                default:
                    componenti = null;
                    break;
            }

            return componenti;
        }

        /// <summary>
        /// Returns the table form of plant components, Compo_Impia_Table, from separate _compTable
        /// contexts. It serves the same 7 codes as getComponentiByTenant, so the two should be
        /// changed together.
        /// </summary>
        private DbSet<Compo_Impia_Table> getComponentiTableByTenant(string tenant)
        {
            DbSet<Compo_Impia_Table> componenti;

            switch (tenant)
            {

                case "LABSE":
                    componenti = _Sicilia_compTable.Componen;
                    break;

                case "DISCO":
                    componenti = _Disco_compTable.Componen;
                    break;

                case "OBVOVIK2":
                    componenti = _Obvovik_compTable.Componen;
                    break;

                case "DORLELIO00":
                    componenti = _DORLELIO_compTable.Componen;
                    break;

                case "DEMO":
                    componenti = _LW_compTable.Componen;
                    break;

                case "BELRITRO":
                    componenti = _Belritro_compTable.Componen;
                    break;

                case "A0001":
                    componenti = _Sys_compTable.Componen;
                    break;

                default:
                    componenti = null;
                    break;
            }

            return componenti;
        }

        /// <summary>
        /// Maps a company code to its warehouses set. It serves the same 7 codes as the stock and
        /// component lookups.
        /// </summary>
        private DbSet<Magazzini> getMagazziniByTenant(string tenant)
        {
            DbSet<Magazzini> magazzini;

            switch (tenant)
            {

                case "LABSE":
                    magazzini = _Sicilia_magazzini.Magaz;
                    break;

                case "DISCO":
                    magazzini = _Disco_magazzini.Magaz;
                    break;

                case "OBVOVIK2":
                    magazzini = _Obvovik_magazzini.Magaz;
                    break;

                case "DORLELIO00":
                    magazzini = _DORLELIO_magazzini.Magaz;
                    break;

                case "DEMO":
                    magazzini = _LW_magazzini.Magaz;
                    break;

                case "BELRITRO":
                    magazzini = _Belritro_magazzini.Magaz;
                    break;

                case "A0001":
                    magazzini = _Sys_magazzini.Magaz;
                    break;

                default:
                    magazzini = null;
                    break;
            }

            return magazzini;
        }

        /// <summary>
        /// Maps a company code to its warehouse movement set, Mag_New. It serves the same 7 codes
        /// as getMagazziniByTenant.
        /// </summary>
        private DbSet<Mag_New> getMag_NewByTenant(string tenant)
        {
            DbSet<Mag_New> magazzino;

            switch (tenant)
            {

                case "LABSE":
                    magazzino = _Sicilia_mag.Mag;
                    break;

                case "DISCO":
                    magazzino = _Disco_mag.Mag;
                    break;

                case "OBVOVIK2":
                    magazzino = _Obvovik_mag.Mag;
                    break;

                case "DORLELIO00":
                    magazzino = _DORLELIO_mag.Mag;
                    break;

                case "DEMO":
                    magazzino = _LW_mag.Mag;
                    break;

                case "BELRITRO":
                    magazzino = _Belritro_mag.Mag;
                    break;

                case "A0001":
                    magazzino = _Sys_mag.Mag;
                    break;

                default:
                    magazzino = null;
                    break;
            }

            return magazzino;
        }

        /// <summary>
        /// Plant set per company. CALVEBEX and VELRIDOR are listed but map to null on purpose, the
        /// same result as an unknown code. Callers cannot tell the two apart.
        /// </summary>
        private DbSet<Impianto> getImpiantiByTenant(string tenant)
        {
            DbSet<Impianto> impianti;

            switch (tenant)
            {

                case "LABSE":
                    impianti = _Sicilia_impianti.Impia;
                    break;

                case "DISCO":
                    impianti = _Disco_impianti.Impia;
                    break;

                // LORMEDEX gets plant data here, even though it gets null from the stock,
                // component and warehouse lookups.
                case "LORMEDEX":
                    impianti = _Lormedex_impianti.Impia;
                    break;

                // An explicit null here, so CALVEBEX has no plant data even though it is a known
                // company.
                case "CALVEBEX":
                    impianti = null;
                    break;

                case "VELRIDOR":
                    impianti = null;
                    break;

                // GITSR and QUANEVO are also served here, although neither is among the 7 codes
                // with stock data.
                case "GITSR":
                    impianti = _Telvelio_impianti.Impia;
                    break;

                case "QUANEVO":
                    impianti = _Quanevo_impianti.Impia;
                    break;

                case "OBVOVIK2":
                    impianti = _Obvovik_impianti.Impia;
                    break;

                case "DORLELIO00":
                    impianti = _DORLELIO_impianti.Impia;
                    break;

                case "DEMO":
                    impianti = _LW_impianti.Impia;
                    break;

                case "BELRITRO":
                    impianti = _Belritro_impianti.Impia;
                    break;

                case "A0001":
                    impianti = _Sys_impianti.Impia;
                    break;

                default:
                    impianti = null;
                    break;
            }

            return impianti;
        }

        /// <summary>
        /// Maps a company code to its job orders set. It lists 10 codes, but DISCO maps to null, so
        /// 9 are served. VELRIDOR, GITSR, QUANEVO and VIRTU are unlisted and fall to the default
        /// null.
        /// </summary>
        private DbSet<Commessa> getCommesseByTenant(string tenant)
        {
            DbSet<Commessa> commesse;

            switch (tenant)
            {

                case "LABSE":
                    commesse = _Sicilia_comm.Commesse;
                    break;

                // DISCO is listed here but gets null, the same result as an unknown code.
                case "DISCO":
                    commesse = null;
                    break;

                case "CALVEBEX":
                    commesse = _Calvebex_comm.Commesse;
                    break;

                // SINER is served here through the _Valrano contexts. This and the time-clock
                // lookup are the only record sets besides technicians that serve SINER.
                case "SINER":
                    commesse = _Valrano_comm.Commesse;
                    break;

                case "LORMEDEX":
                    commesse = _Lormedex_comm.Commesse;
                    break;

                case "OBVOVIK2":
                    commesse = _Obvovik_comm.Commesse;
                    break;

                case "DORLELIO00":
                    commesse = _DORLELIO_comm.Commesse;
                    break;

                case "DEMO":
                    commesse = _LW_comm.Commesse;
                    break;

                case "BELRITRO":
                    commesse = _Belritro_comm.Commesse;
                    break;

                case "A0001":
                    commesse = _Sys_comm.Commesse;
                    break;

                default:
                    commesse = null;
                    break;
            }

            return commesse;
        }

        /// <summary>
        /// Time-clock set per company. SINER and VIRTU are served. DISCO and CALVEBEX are listed
        /// but return null. GITSR, QUANEVO, LORMEDEX and VELRIDOR fall to the default null.
        /// </summary>
        private DbSet<Timbratura> getTimbratureByTenant(string tenant)
        {
            DbSet<Timbratura> timbr;

            switch (tenant)
            {

                case "LABSE":
                    timbr = _Sicilia_timbr.Timbr;
                    break;

                case "DISCO":
                    timbr = null;
                    break;

                case "CALVEBEX":
                    timbr = null;
                    break;

                case "SINER":
                    timbr = _Valrano_timbr.Timbr;
                    break;

                case "OBVOVIK2":
                    timbr = _Obvovik_timbr.Timbr;
                    break;

                case "DORLELIO00":
                    timbr = _DORLELIO_timbr.Timbr;
                    break;

                case "DEMO":
                    timbr = _LW_timbr.Timbr;
                    break;

                case "BELRITRO":
                    timbr = _Belritro_timbr.Timbr;
                    break;

                // VIRTU's time-clock set comes from the _VT_timbr context. This is one of only two
                // lookups here, along with technicians, that serve both VIRTU and SINER.
                case "VIRTU":
                    timbr = _VT_timbr.Timbr;
                    break;

                case "A0001":
                    timbr = _Sys_timbr.Timbr;
                    break;

                // LORMEDEX, GITSR, QUANEVO and VELRIDOR, and any unknown code, end up here with
                // null.
                default:
                    timbr = null;
                    break;
            }

            return timbr;
        }
    }
}
