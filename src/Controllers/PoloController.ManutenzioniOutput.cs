/*
 * Turns maintenance input and schedule rows into the objects the controller returns and stores.
 * fillRappNewChiudiManByInput builds a closed-maintenance report (Rapp_New) from an Input, claims
 * read from the caller's token and a new voucher serial. getSerBuonoManutenzione derives that
 * serial from the newest stored voucher. fillManprogOut and fillManprogOut2 copy a Manprog row
 * into a Manprog_out and add three tenant-specific HTML fragments: the print address, the plant
 * list and the plant reference. getSerBuonoManutenzione and getDescrImpZalvonor each reassign a
 * shared controller field (_rapp_new, _impianto) just before they query it, so other code that
 * reads those fields sees the last set assigned.
 */
using Cronos;
using FirebaseAdmin.Messaging;
using Microsoft.AspNetCore.Mvc;
using DalnoVia.Models;
using System.Text;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using Microsoft.AspNetCore.StaticFiles;
using System.Security.Cryptography.X509Certificates;
using DalnoVia.Models.Zalvonor_dbcontext;
using System.Runtime.Serialization.Json;
using System.Data.Common;
using System.Data;
using Microsoft.EntityFrameworkCore;
using DalnoVia.Controllers;
using static DalnoVia.Models.Zalvonor_dbcontext.BELRITRO_IMPIANTIDbContext;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        // PRIVATE METHODS

        private async Task<Rapp_New> fillRappNewChiudiManByInput(Input model, string token, string newSerial, Configurazioni co)
        {
            // Builds a report row entirely in memory and saves nothing. The only database access
            // is the voucher-serial query, so the caller must persist the returned object itself.
            Rapp_New r = new Rapp_New();
            // Local server time. It becomes data_rapportino, while the start and end hours and
            // minutes come from the client model unchanged.
            DateTime adesso = DateTime.Now;
            // Tenant and technician code come from the token claims and not from the model. The
            // tenant fills the company of the plant, of the call and of the technician alike.
            string ten = getClaimValueByToken(token, "tenant");
            string tecnico = getClaimValueByToken(token, "tccodice");

            // The voucher serial is computed before any field is set because it is needed twice,
            // for ser_buono and for the image file name.
            string serialeBuono = await getSerBuonoManutenzione(ten, co.prefisso_buoni_man);

            r.seriale_rapportino = newSerial; // generato dalla classe
            // Type "2" is the same value getSerBuonoManutenzione filters on, so each report built
            // here becomes a candidate for the next serial computation once it is saved.
            r.tipo_rapportino = "2";
            r.azienda_impianto = ten;
            r.codice_impianto = model.pimpianto;
            r.azienda_chiamata = ten;
            // Call, order, refusal and assignment references are set to empty strings rather than
            // left null.
            r.seriale_chiamata = string.Empty;
            r.seriale_commessa = string.Empty;
            r.data_rapportino = adesso;
            r.ora_ini_rapportino = model.ora_ini_rapportino;
            r.ora_fin_rapportino = model.ora_fin_rapportino;
            r.min_ini_rapportino = model.min_ini_rapportino;
            r.min_fin_rapportino = model.min_fin_rapportino;
            r.codice_chiusura_1 = model.codice_chiusura_1;
            r.codice_chiusura_2 = model.codice_chiusura_2;
            r.codice_chiusura_3 = model.codice_chiusura_3;
            r.codice_chiusura_4 = model.codice_chiusura_4;
            r.codice_chiusura_5 = model.codice_chiusura_5;
            r.codice_chiusura_6 = model.codice_chiusura_6;
            r.codice_chiusura_7 = model.codice_chiusura_7;
            r.codice_chiusura_8 = model.codice_chiusura_8;
            r.codice_chiusura_9 = model.codice_chiusura_9;
            r.codice_chiusura_10 = model.codice_chiusura_10;
            r.descrizione_intervento = model.descrizione_intervento;
            r.stato_finale = model.stato_finale;
            r.azienda_tecnico = ten;
            r.codice_tecnico = tecnico;
            r.rifiutata = string.Empty;
            r.firma = model.firma;
            r.incarico = string.Empty;
            // Both data_validita and data_effettiva take the scheduled maintenance date from the
            // model. Only data_rapportino uses the current time.
            r.data_validita = model.pidatman;
            r.esito_intervento = model.esito_intervento;
            r.note_intervento = model.note_intervento;
            r.note_esito = model.note_esito;
            r.difetti_riscontrati = model.difetti_riscontrati;
            r.lavoro_eseguito = model.lavoro_eseguito;
            r.nuovo_contratto = model.nuovo_contratto;
            r.ore_lavoro = model.ore_lavoro;
            r.causale = model.causale;
            r.materiale = model.materiale;
            r.diritto_chiamata = model.diritto_chiamata;
            r.manodopera = model.manodopera;
            r.spese_viaggio = model.spese_viaggio;
            r.pagamento = model.pagamento;
            r.anticipo = model.anticipo;
            r.totale = model.totale;
            r.note_pagamento = model.note_pagamento;
            r.tipo_intervento = model.tipo_intervento;
            r.rafoto1 = model.rafoto1;
            r.rafoto2 = model.rafoto2;
            r.rafoto3 = model.rafoto3;
            r.rafoto4 = model.rafoto4;
            r.rafoto5 = model.rafoto5;
            r.rafoto6 = model.rafoto6;
            r.rafoto7 = model.rafoto7;
            r.rafoto8 = model.rafoto8;
            r.rafoto9 = model.rafoto9;
            r.rafoto10 = model.rafoto10;
            r.codice_intervento = model.picodint;
            r.data_effettiva = model.pidatman;
            // The path is joined with a literal backslash whatever the host platform. With
            // path_buoni P and serial S the result is "P\S.jpg".
            r.immagine = string.Format("{0}\\{1}.jpg", co.path_buoni, serialeBuono);
            r.ser_buono = serialeBuono;
            return r;
        }

        private async Task<string> getSerBuonoManutenzione(string ten, string suff)
        {
            // Seed used when no earlier voucher exists. For suffix "MB" the seed is "MB00000", and
            // it still goes through getNewSerialeBuonoMan, so the first serial comes from the same
            // generator as every later one.
            string seriale = suff + "00000";

            // Reassigns the shared _rapp_new field to the tenant-specific set before querying it.
            _rapp_new = getRappNewByTenant(ten);
            // Finds at most one earlier type-2 report of this tenant whose trimmed ser_buono
            // contains the suffix anywhere, not only at the start. The newest one is picked by
            // seriale_rapportino, not by ser_buono, so the voucher of the report with the highest
            // report serial drives the next value.
            var queryTopOne = await _rapp_new.
                Where(t => t.azienda_impianto == ten
                    && t.ser_buono != null
                    && t.ser_buono.Trim().Contains(suff)
                    && t.tipo_rapportino == "2")
                .OrderByDescending(t => t.seriale_rapportino)
                .Take(1)
                .ToListAsync();

            // A non-empty list means an earlier voucher exists.
            if (queryTopOne != null && queryTopOne.Count() > 0)
            {
                // The untrimmed ser_buono of that row is passed on together with the suffix.
                seriale = getNewSerialeBuonoMan(queryTopOne.First().ser_buono, suff);
            }
            else
            {
                // No earlier voucher for this tenant and suffix, so the zero seed is passed
                // instead.
                seriale = getNewSerialeBuonoMan(seriale, suff);
            }

            return seriale;
        }
        private Manprog_out fillManprogOut(Manprog m, string tenant)
        {
            // Field-by-field copy first. Three tenant switches follow that share one
            // StringBuilder, which is cleared after each switch so that no fragment leaks into the
            // next.
            Manprog_out o = new Manprog_out();
            o.ctcodint = m.ctcodint;
            o.ctdatpro = m.ctdatpro;
            o.ctdesint = m.ctdesint;
            o.imindiri1 = m.imindiri1;
            o.imindiri2 = m.imindiri2;
            o.imindiri3 = m.imindiri3;
            o.imindiri4 = m.imindiri4;
            o.imindiri5 = m.imindiri5;
            o.imlocali = m.imlocali;
            o.imcodcap = m.imcodcap;
            o.imcomune = m.imcomune;
            o.improvin = m.improvin;
            o.immatric = m.immatric;
            o.imnumimp = m.imnumimp;
            o.imubicaz = m.imubicaz;
            o.tccodice = m.tccodice;
            o.seriale_rapportino = m.seriale_rapportino;
            o.ser_buono = m.ser_buono;
            o.generato = m.generato;
            o.pimpianto = m.pimpianto;
            o.picodint = m.picodint;
            o.pidatman = m.pidatman;
            o.err_title = m.err_title;
            o.err_detail = m.err_detail;
            o.err_status_code = m.err_status_code;
            o.telefono1 = m.telefono1;
            o.telefono2 = m.telefono2;
            o.cliente = m.cliente;
            o.chiamata = m.chiamata;
            o.spe_viaggio = m.spe_viaggio;
            o.ctcodazi = tenant;
            o.ctcodimp = m.ctcodimp;
            // Overwrites the ctdatpro copied above with a converted value; a null source becomes
            // DateTime.MinValue. ctcodint is assigned again with the same value.
            o.ctdatpro = Convert.ToDateTime(m.ctdatpro);
            o.ctcodint = m.ctcodint;

            // This builder is reused by the address, plant-list and plant-reference switches
            // below.
            StringBuilder sb = new StringBuilder();
            // Tenants that reach default get an empty dictionary.
            Dictionary<string, string> d = new Dictionary<string, string>();
            string indirizzoStampa = string.Empty;

            // Picks the print-address format by tenant. LORMEDEX, GITSR and LIFTA share one
            // formatter and DISCO has its own. LABSE and the default build the text inline. Any
            // tenant not listed, BELRITRO included, falls to the default.
            switch (tenant)
            {

                case "LORMEDEX":
                    indirizzoStampa = formattaIndirizzoStampaManutEvredex(m);
                    // Each case starts from a new dictionary and adds distinct keys, so
                    // Dictionary.Add cannot throw on a duplicate key here. Null or empty values
                    // are stored as empty strings.
                    d.Add(
                        "Num. Impianto",
                        string.IsNullOrEmpty(m.imnumimp) ? string.Empty : m.imnumimp);
                    d.Add(
                        "Ubicazione",
                        !string.IsNullOrEmpty(m.imubicaz) ? m.imubicaz : string.Empty);
                    break;

                case "GITSR":
                    indirizzoStampa = formattaIndirizzoStampaManutEvredex(m);
                    d.Add(
                        "Num. Impianto",
                        !string.IsNullOrEmpty(m.imnumimp) ? m.imnumimp : string.Empty);
                    d.Add(
                        "Ubicazione",
                        !string.IsNullOrEmpty(m.imubicaz) ? m.imubicaz : string.Empty);
                    break;

                case "LIFTA":
                    indirizzoStampa = formattaIndirizzoStampaManutEvredex(m);
                    d.Add(
                        "Num. Impianto",
                        !string.IsNullOrEmpty(m.imnumimp) ? m.imnumimp : string.Empty);
                    d.Add(
                        "Ubicazione",
                        !string.IsNullOrEmpty(m.imubicaz) ? m.imubicaz : string.Empty);
                    break;

                // LABSE stores the twelve monthly mpmes* values under Italian month names, empty
                // when missing, and then builds the address inline like the default branch.
                case "LABSE":
                    d.Add(
                        "Gennaio", !string.IsNullOrEmpty(m.mpmesgen) ? m.mpmesgen : string.Empty);
                    d.Add(
                        "Febbraio", !string.IsNullOrEmpty(m.mpmesfeb) ? m.mpmesfeb : string.Empty);
                    d.Add(
                        "Marzo", !string.IsNullOrEmpty(m.mpmesmar) ? m.mpmesmar : string.Empty);
                    d.Add(
                        "Aprile", !string.IsNullOrEmpty(m.mpmesapr) ? m.mpmesapr : string.Empty);
                    d.Add(
                        "Maggio", !string.IsNullOrEmpty(m.mpmesmag) ? m.mpmesmag : string.Empty);
                    d.Add(
                        "Giugno", !string.IsNullOrEmpty(m.mpmesgiu) ? m.mpmesgiu : string.Empty);
                    d.Add(
                        "Luglio", !string.IsNullOrEmpty(m.mpmeslug) ? m.mpmeslug : string.Empty);
                    d.Add(
                        "Agosto", !string.IsNullOrEmpty(m.mpmesago) ? m.mpmesago : string.Empty);
                    d.Add(
                        "Settembre", !string.IsNullOrEmpty(m.mpmesset) ? m.mpmesset : string.Empty);
                    d.Add(
                        "Ottobre", !string.IsNullOrEmpty(m.mpmesott) ? m.mpmesott : string.Empty);
                    d.Add(
                        "Novembre", !string.IsNullOrEmpty(m.mpmesnov) ? m.mpmesnov : string.Empty);
                    d.Add(
                        "Dicembre", !string.IsNullOrEmpty(m.mpmesdic) ? m.mpmesdic : string.Empty);

                    // CALCOLO DEL 'indirizzo'
                    sb.Append("<b>SPETT.LE :</b>");
                    // Each address part is trimmed, HTML-encoded and followed by a space only when
                    // it is present. For imindiri1 " Via Roma ", imindiri3 "10" and the rest
                    // empty, the result is "<b>SPETT.LE :</b>Via Roma 10 ", with no space after
                    // the label and one trailing space.
                    sb.Append(!string.IsNullOrEmpty(m.imindiri1) ? WebUtility.HtmlEncode(m.imindiri1.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri2) ? WebUtility.HtmlEncode(m.imindiri2.Trim()) + " " : string.Empty);
                    // imindiri3 is checked only for null and appended through ToString with a
                    // trailing space.
                    sb.Append(m.imindiri3 != null ? m.imindiri3.ToString() + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri4) ? WebUtility.HtmlEncode(m.imindiri4.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri5) ? WebUtility.HtmlEncode(m.imindiri5.Trim()) : string.Empty);
                    indirizzoStampa = sb.ToString();
                    break;

                case "DISCO":
                    indirizzoStampa = formattaIndirizzoStampaManutDiscovery(m);
                    d.Add(
                        "Num. Impianto",
                        !string.IsNullOrEmpty(m.imnumimp) ? m.imnumimp : string.Empty);
                    d.Add(
                        "Ubicazione",
                        !string.IsNullOrEmpty(m.imubicaz) ? m.imubicaz : string.Empty);
                    break;

                // The default gets the same inline address as LABSE but no dictionary entries.
                default:
                    // CALCOLO DEL 'indirizzo'
                    sb.Append("<b>SPETT.LE :</b>");
                    sb.Append(!string.IsNullOrEmpty(m.imindiri1) ? WebUtility.HtmlEncode(m.imindiri1.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri2) ? WebUtility.HtmlEncode(m.imindiri2.Trim()) + " " : string.Empty);
                    sb.Append(m.imindiri3 != null ? m.imindiri3.ToString() + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri4) ? WebUtility.HtmlEncode(m.imindiri4.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri5) ? WebUtility.HtmlEncode(m.imindiri5.Trim()) : string.Empty);
                    indirizzoStampa = sb.ToString();
                    break;
            }
            // altri is assigned even when empty, so callers get an empty dictionary rather than
            // null.
            o.altri = d;
            o.indirizzo_stampa = indirizzoStampa;
            // Clearing is required because LABSE and the default wrote the address into sb, which
            // would otherwise prefix the plant list.
            sb.Clear();


            // CALCOLO DELL'impianto_list
            string impianto_list = string.Empty;
            // Second switch, for impianto_list. Here BELRITRO has its own case, while DISCO falls
            // to the default.
            switch (tenant)
            {

                case "LORMEDEX":
                    impianto_list = formattaItemManutenzioniEvredex(m);
                    break;

                case "GITSR":
                    impianto_list = formattaItemManutenzioniEvredex(m);
                    break;

                case "LIFTA":
                    impianto_list = formattaItemManutenzioniEvredex(m);
                    break;

                case "LABSE":
                    // LABSE: the address parts, then postcode and locality each preceded by a
                    // space, then the plant code on a new line when one is set. Unlike the
                    // default, it adds no location or serial-number lines.
                    sb.Append(string.IsNullOrEmpty(m.imindiri1) ? string.Empty : WebUtility.HtmlEncode(m.imindiri1.Trim()) + " ");
                    sb.Append(!string.IsNullOrEmpty(m.imindiri2) ? WebUtility.HtmlEncode(m.imindiri2.Trim()) + " " : string.Empty);
                    sb.Append(m.imindiri3 != null ? m.imindiri3.ToString() + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri4) ? WebUtility.HtmlEncode(m.imindiri4.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri5) ? WebUtility.HtmlEncode(m.imindiri5.Trim()) : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imcodcap) ? " " + WebUtility.HtmlEncode(m.imcodcap.Trim()) : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imlocali) ? " " + WebUtility.HtmlEncode(m.imlocali.Trim()) : string.Empty);
                    if (!string.IsNullOrEmpty(m.ctcodimp))
                    {
                        sb.Append("<br>");
                        sb.Append("<b>Impianto</b> : " + WebUtility.HtmlEncode(m.ctcodimp.Trim()));
                    }
                    impianto_list = sb.ToString();
                    break;

                // BELRITRO puts a "N.pratica" line before the address, filled from the plant
                // description lookup.
                case "BELRITRO":
                    if (!string.IsNullOrEmpty(m.ctcodimp))
                    {
                        // fillManprogOut is synchronous, so the lookup is awaited by blocking on
                        // Result. This runs one database query for every BELRITRO row that has a
                        // plant code.
                        var tDescr = getDescrImpZalvonor(m.ctcodimp, tenant);
                        string descImp = tDescr.Result;
                        // When no plant matches, the description is empty and the label is still
                        // printed with no value after it.
                        sb.Append("<b>N.pratica</b> : " + WebUtility.HtmlEncode(descImp));
                        sb.Append("<br>");
                    }
                    sb.Append(!string.IsNullOrEmpty(m.imindiri1) ? WebUtility.HtmlEncode(m.imindiri1.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri2) ? WebUtility.HtmlEncode(m.imindiri2.Trim()) + " " : string.Empty);
                    sb.Append(m.imindiri3 != null ? m.imindiri3.ToString() + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri4) ? WebUtility.HtmlEncode(m.imindiri4.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri5) ? WebUtility.HtmlEncode(m.imindiri5.Trim()) : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imcodcap) ? " " + WebUtility.HtmlEncode(m.imcodcap.Trim()) : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imlocali) ? " " + WebUtility.HtmlEncode(m.imlocali.Trim()) : string.Empty);
                    // ctcodimp is tested a second time so that the plant code also appears after
                    // the address, below the "N.pratica" line.
                    if (!string.IsNullOrEmpty(m.ctcodimp))
                    {
                        sb.Append("<br>");
                        sb.Append("<b>Impianto</b> : " + WebUtility.HtmlEncode(m.ctcodimp.Trim()));
                    }
                    // The location and serial-number lines appear only in the BELRITRO and default
                    // branches of this method, each on its own line and only when present.
                    if (!string.IsNullOrEmpty(m.imubicaz))
                    {
                        sb.Append("<br>");
                        sb.Append("<b>Ubicazione</b> : " + WebUtility.HtmlEncode(m.imubicaz.Trim()));
                    }
                    if (!string.IsNullOrEmpty(m.immatric))
                    {
                        sb.Append("<br>");
                        sb.Append("<b>Matricola</b> : " + WebUtility.HtmlEncode(m.immatric.Trim()));
                    }
                    impianto_list = sb.ToString();
                    break;

                default:
                    // Same layout as BELRITRO without the leading "N.pratica" line. Postcode and
                    // locality are separated by spaces, for example "Via Roma 00100 Roma".
                    sb.Append(string.IsNullOrEmpty(m.imindiri1) ? string.Empty : WebUtility.HtmlEncode(m.imindiri1.Trim()) + " ");
                    sb.Append(!string.IsNullOrEmpty(m.imindiri2) ? WebUtility.HtmlEncode(m.imindiri2.Trim()) + " " : string.Empty);
                    sb.Append(m.imindiri3 != null ? m.imindiri3.ToString() + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri4) ? WebUtility.HtmlEncode(m.imindiri4.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri5) ? WebUtility.HtmlEncode(m.imindiri5.Trim()) : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imcodcap) ? " " + WebUtility.HtmlEncode(m.imcodcap.Trim()) : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imlocali) ? " " + WebUtility.HtmlEncode(m.imlocali.Trim()) : string.Empty);
                    if (!string.IsNullOrEmpty(m.ctcodimp))
                    {
                        sb.Append("<br>");
                        sb.Append("<b>Impianto</b> : " + WebUtility.HtmlEncode(m.ctcodimp.Trim()));
                    }
                    if (!string.IsNullOrEmpty(m.imubicaz))
                    {
                        sb.Append("<br>");
                        sb.Append("<b>Ubicazione</b> : " + WebUtility.HtmlEncode(m.imubicaz.Trim()));
                    }
                    if (!string.IsNullOrEmpty(m.immatric))
                    {
                        sb.Append("<br>");
                        sb.Append("<b>Matricola</b> : " + WebUtility.HtmlEncode(m.immatric.Trim()));
                    }
                    impianto_list = sb.ToString();
                    break;
            }
            o.impianto_list = impianto_list;
            // Clearing stops the plant list from being repeated in the reference text built next.
            sb.Clear();

            // CALCOLO DEL riferimento_impianto
            string riferimento_impianto = string.Empty;
            // Third switch, for riferimento_impianto. LORMEDEX, GITSR and LIFTA share a formatter,
            // DISCO uses its own, and BELRITRO takes the default.
            switch (tenant)
            {

                case "LORMEDEX":
                    riferimento_impianto = formattaRifImpEvredex(m);
                    break;

                case "DISCO":
                    riferimento_impianto = formattaRifImpDiscovery(m);
                    break;

                case "GITSR":
                    riferimento_impianto = formattaRifImpEvredex(m);
                    break;

                case "LIFTA":
                    riferimento_impianto = formattaRifImpEvredex(m);
                    break;

                case "LABSE":
                    // LABSE uses AppendLine, so its text ends with Environment.NewLine and carries
                    // the label "Impianto". The default uses Append and "N. Impianto". Without a
                    // plant code both yield an empty string.
                    if (!string.IsNullOrEmpty(m.ctcodimp))
                    { sb.AppendLine("<b>Impianto</b> : " + WebUtility.HtmlEncode(m.ctcodimp.Trim())); }
                    riferimento_impianto = sb.ToString();
                    break;

                default:
                    if (!string.IsNullOrEmpty(m.ctcodimp))
                    { sb.Append("<b>N. Impianto</b> : " + WebUtility.HtmlEncode(m.ctcodimp.Trim())); }
                    riferimento_impianto = sb.ToString();
                    break;
            }
            o.riferimento_impianto = riferimento_impianto;
            sb.Clear();

            // These three fields are copied only after the formatting and do not affect any
            // fragment.
            o.imazirif = m.imazirif;
            o.imzonman = m.imzonman;
            o.imrefref = m.imrefref;

            return o;
        }
        /// <summary>
        /// Variant of fillManprogOut for rows that may not yet have a report. pimpianto, picodint
        /// and pidatman fall back to the scheduled values ctcodimp, ctcodint and ctdatpro when
        /// their own value is empty. "altri" stays empty except for the LABSE monthly plan, and
        /// BELRITRO has no case of its own, so it takes the default branches.
        /// </summary>
        private Manprog_out fillManprogOut2(Manprog m, string tenant)
        {
            Manprog_out o = new Manprog_out();
            o.ctcodint = m.ctcodint;
            o.ctdatpro = m.ctdatpro;
            o.ctdesint = m.ctdesint;
            o.imindiri1 = m.imindiri1;
            o.imindiri2 = m.imindiri2;
            o.imindiri3 = m.imindiri3;
            o.imindiri4 = m.imindiri4;
            o.imindiri5 = m.imindiri5;
            o.imlocali = m.imlocali;
            o.imcodcap = m.imcodcap;
            o.imcomune = m.imcomune;
            o.improvin = m.improvin;
            o.immatric = m.immatric;
            o.imnumimp = m.imnumimp;
            o.imubicaz = m.imubicaz;
            o.tccodice = m.tccodice;
            o.seriale_rapportino = m.seriale_rapportino;
            o.ser_buono = m.ser_buono;
            o.generato = m.generato;
            // The fallback applies only to the value sent out; m itself is not modified.
            string pimpianto = string.Empty;
            if (!string.IsNullOrEmpty(m.pimpianto))
            { pimpianto = m.pimpianto; }
            else
            { pimpianto = m.ctcodimp; }
            o.pimpianto = pimpianto;
            string picodint = string.Empty;
            if (!string.IsNullOrEmpty(m.picodint))
            { picodint = m.picodint; }
            else
            { picodint = m.ctcodint; }
            o.picodint = picodint;
            DateTime? pidatman = null;
            // pidatman is tested only for null, so any non-null date, DateTime.MinValue included,
            // is kept.
            if (m.pidatman != null)
            { pidatman = m.pidatman; }
            else
            { pidatman = m.ctdatpro; }
            o.pidatman = pidatman;
            o.err_title = m.err_title;
            o.err_detail = m.err_detail;
            o.err_status_code = m.err_status_code;
            o.telefono1 = m.telefono1;
            o.telefono2 = m.telefono2;
            o.cliente = m.cliente;
            o.chiamata = m.chiamata;
            o.spe_viaggio = m.spe_viaggio;
            o.ctcodazi = tenant;
            o.ctcodimp = m.ctcodimp;
            // Same conversion as in fillManprogOut, so a null schedule date becomes
            // DateTime.MinValue.
            o.ctdatpro = Convert.ToDateTime(m.ctdatpro);
            o.ctcodint = m.ctcodint;

            StringBuilder sb = new StringBuilder();
            Dictionary<string, string> d = new Dictionary<string, string>();
            string indirizzoStampa = string.Empty;

            // Unlike fillManprogOut, the LORMEDEX, DISCO, GITSR and LIFTA cases here only set the
            // address and add no "Num. Impianto" or "Ubicazione" entries.
            switch (tenant)
            {

                case "LORMEDEX":
                    indirizzoStampa = formattaIndirizzoStampaManutEvredex(m);
                    break;

                case "DISCO":
                    indirizzoStampa = formattaIndirizzoStampaManutDiscovery(m);
                    break;

                case "GITSR":
                    indirizzoStampa = formattaIndirizzoStampaManutEvredex(m);
                    break;

                case "LIFTA":
                    indirizzoStampa = formattaIndirizzoStampaManutEvredex(m);
                    break;

                case "LABSE":
                    d.Add(
                        "Gennaio", string.IsNullOrEmpty(m.mpmesgen) ? string.Empty : m.mpmesgen);
                    d.Add(
                        "Febbraio", !string.IsNullOrEmpty(m.mpmesfeb) ? m.mpmesfeb : string.Empty);
                    d.Add(
                        "Marzo", !string.IsNullOrEmpty(m.mpmesmar) ? m.mpmesmar : string.Empty);
                    d.Add(
                        "Aprile", !string.IsNullOrEmpty(m.mpmesapr) ? m.mpmesapr : string.Empty);
                    d.Add(
                        "Maggio", !string.IsNullOrEmpty(m.mpmesmag) ? m.mpmesmag : string.Empty);
                    d.Add(
                        "Giugno", !string.IsNullOrEmpty(m.mpmesgiu) ? m.mpmesgiu : string.Empty);
                    d.Add(
                        "Luglio", !string.IsNullOrEmpty(m.mpmeslug) ? m.mpmeslug : string.Empty);
                    d.Add(
                        "Agosto", !string.IsNullOrEmpty(m.mpmesago) ? m.mpmesago : string.Empty);
                    d.Add(
                        "Settembre", !string.IsNullOrEmpty(m.mpmesset) ? m.mpmesset : string.Empty);
                    d.Add(
                        "Ottobre", !string.IsNullOrEmpty(m.mpmesott) ? m.mpmesott : string.Empty);
                    d.Add(
                        "Novembre", !string.IsNullOrEmpty(m.mpmesnov) ? m.mpmesnov : string.Empty);
                    d.Add(
                        "Dicembre", !string.IsNullOrEmpty(m.mpmesdic) ? m.mpmesdic : string.Empty);

                    // CALCOLO DEL 'indirizzo'
                    sb.Append("<b>SPETT.LE :</b>");
                    sb.Append(!string.IsNullOrEmpty(m.imindiri1) ? WebUtility.HtmlEncode(m.imindiri1.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri2) ? WebUtility.HtmlEncode(m.imindiri2.Trim()) + " " : string.Empty);
                    sb.Append(m.imindiri3 != null ? m.imindiri3.ToString() + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri4) ? WebUtility.HtmlEncode(m.imindiri4.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri5) ? WebUtility.HtmlEncode(m.imindiri5.Trim()) : string.Empty);
                    indirizzoStampa = sb.ToString();
                    break;

                default:
                    // CALCOLO DEL 'indirizzo'
                    sb.Append("<b>SPETT.LE :</b>");
                    sb.Append(!string.IsNullOrEmpty(m.imindiri1) ? WebUtility.HtmlEncode(m.imindiri1.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri2) ? WebUtility.HtmlEncode(m.imindiri2.Trim()) + " " : string.Empty);
                    sb.Append(m.imindiri3 != null ? m.imindiri3.ToString() + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri4) ? WebUtility.HtmlEncode(m.imindiri4.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri5) ? WebUtility.HtmlEncode(m.imindiri5.Trim()) : string.Empty);
                    indirizzoStampa = sb.ToString();
                    break;
            }
            o.indirizzo_stampa = indirizzoStampa;
            // altri is filled only by the LABSE case above; every other tenant gets an empty
            // dictionary.
            o.altri = d;
            sb.Clear();


            // CALCOLO DEL 'impianto_list'
            string impianto_list = string.Empty;
            // Plant list for the second variant. Only LORMEDEX, GITSR, LIFTA and LABSE are named;
            // DISCO and BELRITRO take the default.
            switch (tenant)
            {

                case "LORMEDEX":
                    impianto_list = formattaItemManutenzioniEvredex(m);
                    break;

                case "GITSR":
                    impianto_list = formattaItemManutenzioniEvredex(m);
                    break;

                case "LIFTA":
                    impianto_list = formattaItemManutenzioniEvredex(m);
                    break;

                case "LABSE":
                    sb.Append(string.IsNullOrEmpty(m.imindiri1) ? string.Empty : WebUtility.HtmlEncode(m.imindiri1.Trim()) + " ");
                    sb.Append(!string.IsNullOrEmpty(m.imindiri2) ? WebUtility.HtmlEncode(m.imindiri2.Trim()) + " " : string.Empty);
                    sb.Append(m.imindiri3 != null ? m.imindiri3.ToString() + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri4) ? WebUtility.HtmlEncode(m.imindiri4.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri5) ? WebUtility.HtmlEncode(m.imindiri5.Trim()) : string.Empty);
                    // Unlike fillManprogOut, postcode and locality are joined with commas here.
                    // For imindiri1 "Via Roma", imcodcap "00100" and imlocali "Roma" the output is
                    // "Via Roma ,00100,Roma", keeping the space that follows the last address
                    // part.
                    sb.Append(!string.IsNullOrEmpty(m.imcodcap) ? "," + WebUtility.HtmlEncode(m.imcodcap.Trim()) : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imlocali) ? "," + WebUtility.HtmlEncode(m.imlocali.Trim()) : string.Empty);
                    if (!string.IsNullOrEmpty(m.ctcodimp))
                    {
                        sb.Append("<br>");
                        sb.Append("<b>Impianto</b> : " + WebUtility.HtmlEncode(m.ctcodimp.Trim()));
                    }
                    impianto_list = sb.ToString();
                    break;

                default:
                    // The default here stops after the plant code; it adds no location or
                    // serial-number lines, unlike the default in fillManprogOut.
                    sb.Append(!string.IsNullOrEmpty(m.imindiri1) ? WebUtility.HtmlEncode(m.imindiri1.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri2) ? WebUtility.HtmlEncode(m.imindiri2.Trim()) + " " : string.Empty);
                    sb.Append(m.imindiri3 != null ? m.imindiri3.ToString() + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri4) ? WebUtility.HtmlEncode(m.imindiri4.Trim()) + " " : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imindiri5) ? WebUtility.HtmlEncode(m.imindiri5.Trim()) : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imcodcap) ? "," + WebUtility.HtmlEncode(m.imcodcap.Trim()) : string.Empty);
                    sb.Append(!string.IsNullOrEmpty(m.imlocali) ? "," + WebUtility.HtmlEncode(m.imlocali.Trim()) : string.Empty);
                    if (!string.IsNullOrEmpty(m.ctcodimp))
                    {
                        sb.Append("<br>");
                        sb.Append("<b>Impianto</b> : " + WebUtility.HtmlEncode(m.ctcodimp.Trim()));
                    }
                    impianto_list = sb.ToString();
                    break;
            }
            o.impianto_list = impianto_list;
            sb.Clear();


            // CALCOLO DEL 'riferimento_impianto'
            string riferimento_impianto = string.Empty;
            // Same tenant mapping and the same two inline formats as the reference switch in
            // fillManprogOut.
            switch (tenant)
            {

                case "LORMEDEX":
                    riferimento_impianto = formattaRifImpEvredex(m);
                    break;

                case "GITSR":
                    riferimento_impianto = formattaRifImpEvredex(m);
                    break;

                case "DISCO":
                    riferimento_impianto = formattaRifImpDiscovery(m);
                    break;

                case "LIFTA":
                    riferimento_impianto = formattaRifImpEvredex(m);
                    break;

                case "LABSE":
                    if (!string.IsNullOrEmpty(m.ctcodimp))
                    { sb.AppendLine("<b>Impianto</b> : " + WebUtility.HtmlEncode(m.ctcodimp.Trim())); }
                    riferimento_impianto = sb.ToString();
                    break;

                default:
                    if (!string.IsNullOrEmpty(m.ctcodimp))
                    { sb.Append("<b>N. Impianto</b> : " + WebUtility.HtmlEncode(m.ctcodimp.Trim())); }
                    riferimento_impianto = sb.ToString();
                    break;
            }
            o.riferimento_impianto = riferimento_impianto;
            sb.Clear();

            o.imazirif = m.imazirif;
            o.imzonman = m.imzonman;
            o.imrefref = m.imrefref;

            return o;
        }
        /// <summary>
        /// Looks up a plant in the _Belritro_impianti context, whatever the tenant, by exact,
        /// case-sensitive matches on company code and plant code. Returns an empty string when
        /// nothing matches.
        /// </summary>
        private async Task<string> getDescrImpZalvonor(string codimp, string ten)
        {
            string descImp = string.Empty;
            // Reassigns the shared _impianto field before querying it.
            _impianto = _Belritro_impianti.Impia;
            var queryImp = await _impianto
                .Where(t => t.imcodazi != null
                         && t.imcodazi.Equals(ten)
                         && t.imcodimp != null
                         && t.imcodimp.Equals(codimp))
                .ToListAsync();
            if (queryImp != null && queryImp.Count() > 0)
            {
                // No ordering is applied, so with more than one match the description of whichever
                // row the query returns last is kept.
                foreach (var impianto in queryImp)
                {
                    descImp = impianto.imdescri;
                }
            }

            return descImp;
        }
    }
}
