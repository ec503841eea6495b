/*
 * Builds what the technician app gets from PoloController: HTML snippets describing calls
 * (Chiamate) and scheduled maintenance (Manprog), material lines (Mag_New) converted from stock or
 * plant-component rows, and per-tenant configuration. The static formatters take one record and
 * return an HTML fragment whose text fields are trimmed and HTML-encoded, with <br> between
 * sections. The configurazioni endpoint reads the tenant from the token claims and copies the
 * stored Configurazioni row into a Configurazione_out. For one tenant code it also attaches linked
 * companies. The token helpers build, insert and delete device token rows, and each write runs in
 * its own transaction on _tokens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using DalnoVia.Models;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Counts report rows in the tenant's _rapp_new set that match several fields: tenant,
        /// report type, plant code, validity date and intervention code. A matching row must also
        /// have a seriale_chiamata that is present but blank after trimming. Returns 0 when nothing
        /// matches.
        /// </summary>
        private async Task<int> checkManutenzioneChiusa(String ten, String tipo, String codImp, DateTime? dataMan, String codInt)
        {
            int trovati = 0;

            // The shared _rapp_new field has to point at the tenant's set before the query below,
            // because the query reads that field. Other methods that use _rapp_new later see this
            // assignment.
            _rapp_new = getRappNewByTenant(ten);

            // Each string column is checked for null before Equals, so rows with missing values
            // fail the filter instead of throwing. data_validita is compared directly with the
            // nullable dataMan.
            var m = await _rapp_new
                       .Where(t => t.azienda_impianto == ten
                       && t.tipo_rapportino != null && t.tipo_rapportino.Equals(tipo)
                       && t.seriale_chiamata != null && string.IsNullOrEmpty(t.seriale_chiamata.Trim())
                       && t.codice_impianto != null && t.codice_impianto.Equals(codImp)
                       && t.data_validita == dataMan
                       && t.codice_intervento != null && t.codice_intervento.Equals(codInt))
                       .ToListAsync();

            // Count is taken only when the list has rows, so an empty result leaves trovati at its
            // initial 0.
            if (m.Any())
            {
                trovati = m.Count();
            }

            return trovati;
        }

        /// <summary>
        /// Turns one Saldiart stock row into a Mag_New material line for report newSerial at
        /// position riga, credited to tecnico. Warehouse, article, quantity, price, lot, serial and
        /// descriptions come from the source row, while tipo_movimento is fixed to "A".
        /// </summary>
        private Mag_New saldiartToMag_New(Saldiart co, int riga, String newSerial, String tecnico)
        {
            Mag_New cc = new Mag_New();

            cc.seriale_rapportino = newSerial;
            cc.riga = riga;
            cc.magazzino = co.slcodmag;
            cc.articolo = co.slcodice;
            cc.tipo_movimento = "A";
            cc.quantita = co.slqtaper;
            cc.prezzo = co.liprezzo;
            cc.codice_tecnico = tecnico;
            cc.codlotto = co.locodice;
            cc.matricola = co.amcodice;
            cc.desc_art = co.ardesart;
            // Each row gets its own ten-letter value from getCpccchk, so two lines built from the
            // same source row still get independent values.
            cc.cpccchk = getCpccchk(10);
            cc.desc_sup = co.desc_sup;

            return cc;
        }

        /// <summary>
        /// Turns one Compo_Impia plant component into a Mag_New line for report newSerial. Unlike
        /// saldiartToMag_New, it also copies the component row number, plant code and note, so the
        /// line can be tied back to the component it came from.
        /// </summary>
        private Mag_New compo_ImpiaToMag_New(Compo_Impia co, int riga, String newSerial, String tecnico)
        {
            Mag_New cc = new Mag_New();

            cc.seriale_rapportino = newSerial;
            cc.riga = riga;
            cc.magazzino = "001"; //Magazzino fisso
            cc.articolo = co.cocodart;
            cc.tipo_movimento = "E"; //Entrata perché deve rientrare a magazzino
            cc.quantita = co.coqtaart;
            cc.prezzo = 0; //prezzo 0 perché non mi servire mostrarlo al tecnico visto che mette a magazzino
            cc.codice_tecnico = tecnico;
            cc.codlotto = co.lotto;
            cc.matricola = co.matricola;
            // cprownum and codimp are set only in this converter, so lines built by
            // saldiartToMag_New leave them at their defaults.
            cc.cprownum = co.cprownum;
            cc.codimp = co.cocodimp;
            cc.desc_art = co.ardesart;
            cc.cpccchk = getCpccchk(10);
            cc.desc_sup = co.desc_sup;

            //Max 254 caratteri
            String note = co.co__note != null && co.co__note.Length > 254 ? co.co__note.Substring(0, 254) : co.co__note;
            // Example: a 300-character co__note is cut to its first 254 characters. A note of 254
            // characters or fewer, or a null note, is stored unchanged.
            cc.note = note;

            return cc;
        }

        /// <summary>
        /// Returns length characters, each picked independently from the 26 uppercase letters A to
        /// Z using the class's shared random field. Length 10 gives a ten-letter string and length
        /// 0 gives an empty string.
        /// </summary>
        public static string getCpccchk(int length)
        {
            return new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZ", length)
              .Select(s => s[random.Next(s.Length)]).ToArray());
        }

        /// <summary>
        /// Builds the list-item HTML for a call. The address parts go on one line, followed by the
        /// plant code and the reference, each after a &lt;br&gt; when present. A call with none of
        /// these fields gives an empty string.
        /// </summary>
        public static String formattaItemChiamateEvredex(Chiamate i)
        {
            StringBuilder sb = new StringBuilder();

            //Indirizzo
            sb.Append(!String.IsNullOrEmpty(i.imindiri1) ? WebUtility.HtmlEncode(i.imindiri1.Trim()) + " " : String.Empty);
            // Each non-empty part is trimmed, HTML-encoded and followed by one space, so a missing
            // part leaves no gap.
            sb.Append(!String.IsNullOrEmpty(i.imindiri2) ? WebUtility.HtmlEncode(i.imindiri2.Trim()) + " " : String.Empty);
            // imindiri3 is only checked for null and is written through ToString(), without
            // trimming or HtmlEncode.
            sb.Append(i.imindiri3 != null ? i.imindiri3.ToString() + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri4) ? WebUtility.HtmlEncode(i.imindiri4.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri5) ? WebUtility.HtmlEncode(i.imindiri5.Trim()) + " " : String.Empty);
            // Postcode and locality also get a leading space, which puts double spaces around
            // them. For example, imindiri1 "X", imcodcap "C" and imlocali "L" give "X  C  L ".
            sb.Append(!String.IsNullOrEmpty(i.imcodcap) ? " " + WebUtility.HtmlEncode(i.imcodcap.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imlocali) ? " " + WebUtility.HtmlEncode(i.imlocali.Trim()) + " " : String.Empty);

            if (!String.IsNullOrEmpty(i.chcodimp))
            {
                sb.Append("<br>");
                sb.Append("<b>Impianto</b> : " + WebUtility.HtmlEncode(i.chcodimp.Trim()));
            }

            if (!String.IsNullOrEmpty(i.imrefref))
            {
                sb.Append("<br>");
                sb.Append("<b>Ref.</b> : " + WebUtility.HtmlEncode(i.imrefref.Trim()));
            }

            // The result is meant to be inserted as markup. Encoding the field values keeps
            // characters such as < or & inside them from being read as tags.
            return sb.ToString();
        }

        /// <summary>
        /// Builds the address heading for a printed call: a fixed bold label, the five address
        /// parts and, when present, the reference number after a &lt;br&gt;. The label is written
        /// even if every field is empty.
        /// </summary>
        public static String formattaIndirizzoStampaEvredex(Chiamate i)
        {
            StringBuilder sb = new StringBuilder();

            //Indirizzo
            sb.Append("<b>SPETT. AMM. COND. :</b> ");
            sb.Append(!String.IsNullOrEmpty(i.imindiri1) ? WebUtility.HtmlEncode(i.imindiri1.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri2) ? WebUtility.HtmlEncode(i.imindiri2.Trim()) + " " : String.Empty);
            sb.Append(i.imindiri3 != null ? i.imindiri3.ToString() + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri4) ? WebUtility.HtmlEncode(i.imindiri4.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri5) ? WebUtility.HtmlEncode(i.imindiri5.Trim()) + " " : String.Empty);

            if (!String.IsNullOrEmpty(i.imrefref))
            {
                sb.Append("<br>");
                sb.Append("<b>Numero Ref.</b> : " + WebUtility.HtmlEncode(i.imrefref.Trim()));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes the same heading as formattaIndirizzoStampaEvredex, but appends the locality
        /// after the address parts and has no reference line.
        /// </summary>
        public static String formattaIndirizzoStampaDiscovery(Chiamate i)
        {
            StringBuilder sb = new StringBuilder();

            //Indirizzo
            sb.Append("<b>SPETT. AMM. COND. :</b> ");
            sb.Append(!String.IsNullOrEmpty(i.imindiri1) ? WebUtility.HtmlEncode(i.imindiri1.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri2) ? WebUtility.HtmlEncode(i.imindiri2.Trim()) + " " : String.Empty);
            sb.Append(i.imindiri3 != null ? i.imindiri3.ToString() + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri4) ? WebUtility.HtmlEncode(i.imindiri4.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri5) ? WebUtility.HtmlEncode(i.imindiri5.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imlocali) ? WebUtility.HtmlEncode(i.imlocali.Trim()) + " " : String.Empty);

            return sb.ToString();
        }

        /// <summary>
        /// List-item HTML for a call. When imdescri is set, it opens with a bold file-number line
        /// followed by &lt;br&gt;. Then come the address and the plant line as in
        /// formattaItemChiamateEvredex, without the reference.
        /// </summary>
        public static String formattaItemChiamateZalvonor(Chiamate i)
        {
            StringBuilder sb = new StringBuilder();

            if (!String.IsNullOrEmpty(i.imdescri))
            {
                sb.Append("<b>N.pratica</b> : " + WebUtility.HtmlEncode(i.imdescri.Trim()));
                sb.Append("<br>");
            }

            // From here the address is built exactly as in formattaItemChiamateEvredex, including
            // the double spaces around postcode and locality.
            sb.Append(!String.IsNullOrEmpty(i.imindiri1) ? WebUtility.HtmlEncode(i.imindiri1.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri2) ? WebUtility.HtmlEncode(i.imindiri2.Trim()) + " " : String.Empty);
            sb.Append(i.imindiri3 != null ? i.imindiri3.ToString() + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri4) ? WebUtility.HtmlEncode(i.imindiri4.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri5) ? WebUtility.HtmlEncode(i.imindiri5.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imcodcap) ? " " + WebUtility.HtmlEncode(i.imcodcap.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imlocali) ? " " + WebUtility.HtmlEncode(i.imlocali.Trim()) + " " : String.Empty);

            if (!String.IsNullOrEmpty(i.chcodimp))
            {
                sb.Append("<br>");
                sb.Append("<b>Impianto</b> : " + WebUtility.HtmlEncode(i.chcodimp.Trim()));
            }

            return sb.ToString();
        }

        /// <summary>
        /// List-item HTML for a call in which every section (customer, plant, address, reference,
        /// phone, signal code) ends with its own &lt;br&gt;. Any non-empty result therefore ends
        /// with &lt;br&gt;, and absent sections leave no empty lines.
        /// </summary>
        public static String formattaItemChiamateVT(Chiamate i)
        {
            StringBuilder sb = new StringBuilder();

            //Cliente
            if (!String.IsNullOrEmpty(i.andescri))
            {
                sb.Append("<b>Cliente</b> : " + WebUtility.HtmlEncode(i.andescri.Trim()));
                sb.Append("<br>");
            }
            //Codimp
            if (!String.IsNullOrEmpty(i.chcodimp))
            {
                sb.Append("<b>Impianto</b> : " + WebUtility.HtmlEncode(i.chcodimp.Trim()));
                sb.Append("<br>");
            }
            //Indirizzo
            if (!String.IsNullOrEmpty(i.imindiri2))
            {
                // The whole address block, province included, is written only when imindiri2 is
                // set. If imindiri2 is empty, the other address fields are skipped even when they
                // are filled.
                sb.Append(!String.IsNullOrEmpty(i.imindiri1) ? WebUtility.HtmlEncode(i.imindiri1.Trim()) + " " : String.Empty);
                sb.Append(!String.IsNullOrEmpty(i.imindiri2) ? WebUtility.HtmlEncode(i.imindiri2.Trim()) + " " : String.Empty);
                sb.Append(i.imindiri3 != null ? i.imindiri3.ToString() + " " : String.Empty);
                sb.Append(!String.IsNullOrEmpty(i.imindiri4) ? WebUtility.HtmlEncode(i.imindiri4.Trim()) + " " : String.Empty);
                sb.Append(!String.IsNullOrEmpty(i.imindiri5) ? WebUtility.HtmlEncode(i.imindiri5.Trim()) + " " : String.Empty);
                sb.Append(!String.IsNullOrEmpty(i.imcodcap) ? " " + WebUtility.HtmlEncode(i.imcodcap.Trim()) + " " : String.Empty);
                sb.Append(!String.IsNullOrEmpty(i.imlocali) ? " " + WebUtility.HtmlEncode(i.imlocali.Trim()) + " " : String.Empty);
                sb.Append(!String.IsNullOrEmpty(i.improvin) ? " " + WebUtility.HtmlEncode(i.improvin.Trim()) + " " : String.Empty);
                sb.Append("<br>");
            }
            //Riferimento
            if (!String.IsNullOrEmpty(i.chrifer))
            {
                sb.Append("<b>Rif.</b> : " + WebUtility.HtmlEncode(i.chrifer.Trim()));
                sb.Append("<br>");
            }

            //Telefono
            if (!String.IsNullOrEmpty(i.chtelef))
            {
                // The phone value is HTML-encoded like the other fields and appears as text only,
                // not as a link.
                sb.Append("<b>Tel.</b> : " + WebUtility.HtmlEncode(i.chtelef.Trim()));
                sb.Append("<br>");
            }

            //Codiceseg
            if (!String.IsNullOrEmpty(i.chcodseg))
            {
                sb.Append("<b>Cod.Segn.</b> : " + WebUtility.HtmlEncode(i.chcodseg.Trim()));
                sb.Append("<br>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Plant-reference HTML for a printed call. The N. Impianto label is always written. When
        /// chcodimp is null, HtmlEncode gets null and the concatenation leaves the value blank.
        /// </summary>
        public static String formattaRiferimentoImpiantoEvredex(Chiamate i)
        {
            StringBuilder sb = new StringBuilder();

            //Riferimento impianto
            sb.Append("<b>N. Impianto</b> : " + WebUtility.HtmlEncode(i.chcodimp?.Trim()));

            //Ubicazione
            if (!String.IsNullOrEmpty(i.imubicaz))
            {
                sb.Append("<br>");
                sb.Append("<b>Ubicazione</b> : " + WebUtility.HtmlEncode(i.imubicaz.Trim()));
            }

            // The serial label depends on chcodimp being set, not on immatric. A call with a plant
            // code but no serial therefore shows the label with nothing after it.
            if (!String.IsNullOrEmpty(i.chcodimp))
            {
                sb.Append("<br>");
                sb.Append("<b>Matricola impianto :</b> ");
                sb.Append(!String.IsNullOrEmpty(i.immatric) ? WebUtility.HtmlEncode(i.immatric.Trim()) + " " : String.Empty);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Produces the same output as formattaRiferimentoImpiantoEvredex for the same call.
        /// </summary>
        public static String formattaRiferimentoImpiantoDiscovery(Chiamate i)
        {
            StringBuilder sb = new StringBuilder();

            //Riferimento impianto
            sb.Append("<b>N. Impianto</b> : " + WebUtility.HtmlEncode(i.chcodimp?.Trim()));

            //Ubicazione
            if (!String.IsNullOrEmpty(i.imubicaz))
            {
                sb.Append("<br>");
                sb.Append("<b>Ubicazione</b> : " + WebUtility.HtmlEncode(i.imubicaz.Trim()));
            }

            if (!String.IsNullOrEmpty(i.chcodimp))
            {
                sb.Append("<br>");
                sb.Append("<b>Matricola impianto :</b> ");
                sb.Append(!String.IsNullOrEmpty(i.immatric) ? WebUtility.HtmlEncode(i.immatric.Trim()) + " " : String.Empty);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Produces the same output as formattaRiferimentoImpiantoEvredex and
        /// formattaRiferimentoImpiantoDiscovery for the same call.
        /// </summary>
        public static String formattaRiferimentoImpiantoPriroza(Chiamate i)
        {
            StringBuilder sb = new StringBuilder();

            //Riferimento impianto
            sb.Append("<b>N. Impianto</b> : " + WebUtility.HtmlEncode(i.chcodimp?.Trim()));

            //Ubicazione
            if (!String.IsNullOrEmpty(i.imubicaz))
            {
                sb.Append("<br>");
                sb.Append("<b>Ubicazione</b> : " + WebUtility.HtmlEncode(i.imubicaz.Trim()));
            }

            if (!String.IsNullOrEmpty(i.chcodimp))
            {
                sb.Append("<br>");
                sb.Append("<b>Matricola impianto :</b> ");
                sb.Append(!String.IsNullOrEmpty(i.immatric) ? WebUtility.HtmlEncode(i.immatric.Trim()) + " " : String.Empty);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Address heading for a printed maintenance (Manprog) record: label, address parts,
        /// locality and, when present, the reference number on a new line. No space follows the
        /// closing bold tag here, so the first address part comes directly after the label.
        /// </summary>
        public static String formattaIndirizzoStampaManutEvredex(Manprog i)
        {
            StringBuilder sb = new StringBuilder();

            //Indirizzo
            sb.Append("<b>SPETT. AMM. COND. :</b>");
            sb.Append(!String.IsNullOrEmpty(i.imindiri1) ? WebUtility.HtmlEncode(i.imindiri1.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri2) ? WebUtility.HtmlEncode(i.imindiri2.Trim()) + " " : String.Empty);
            sb.Append(i.imindiri3 != null ? i.imindiri3.ToString() + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri4) ? WebUtility.HtmlEncode(i.imindiri4.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri5) ? WebUtility.HtmlEncode(i.imindiri5.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imlocali) ? WebUtility.HtmlEncode(i.imlocali.Trim()) + " " : String.Empty);

            if (!String.IsNullOrEmpty(i.imrefref))
            {
                sb.Append("<br>");
                sb.Append("<b>Numero Ref.</b> : " + WebUtility.HtmlEncode(i.imrefref.Trim()));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Produces the same output as formattaIndirizzoStampaManutEvredex for the same record.
        /// </summary>
        public static String formattaIndirizzoStampaManutDiscovery(Manprog i)
        {
            StringBuilder sb = new StringBuilder();

            //Indirizzo
            sb.Append("<b>SPETT. AMM. COND. :</b>");
            sb.Append(!String.IsNullOrEmpty(i.imindiri1) ? WebUtility.HtmlEncode(i.imindiri1.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri2) ? WebUtility.HtmlEncode(i.imindiri2.Trim()) + " " : String.Empty);
            sb.Append(i.imindiri3 != null ? i.imindiri3.ToString() + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri4) ? WebUtility.HtmlEncode(i.imindiri4.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri5) ? WebUtility.HtmlEncode(i.imindiri5.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imlocali) ? WebUtility.HtmlEncode(i.imlocali.Trim()) + " " : String.Empty);

            if (!String.IsNullOrEmpty(i.imrefref))
            {
                sb.Append("<br>");
                sb.Append("<b>Numero Ref.</b> : " + WebUtility.HtmlEncode(i.imrefref.Trim()));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Maintenance counterpart of formattaItemChiamateEvredex. The plant code comes from
        /// ctcodimp instead of chcodimp, while the address spacing and the reference line work the
        /// same way.
        /// </summary>
        public static String formattaItemManutenzioniEvredex(Manprog i)
        {
            StringBuilder sb = new StringBuilder();

            //Indirizzo
            sb.Append(!String.IsNullOrEmpty(i.imindiri1) ? WebUtility.HtmlEncode(i.imindiri1.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri2) ? WebUtility.HtmlEncode(i.imindiri2.Trim()) + " " : String.Empty);
            sb.Append(i.imindiri3 != null ? i.imindiri3.ToString() + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri4) ? WebUtility.HtmlEncode(i.imindiri4.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imindiri5) ? WebUtility.HtmlEncode(i.imindiri5.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imcodcap) ? " " + WebUtility.HtmlEncode(i.imcodcap.Trim()) + " " : String.Empty);
            sb.Append(!String.IsNullOrEmpty(i.imlocali) ? " " + WebUtility.HtmlEncode(i.imlocali.Trim()) + " " : String.Empty);

            if (!String.IsNullOrEmpty(i.ctcodimp))
            {
                sb.Append("<br>");
                sb.Append("<b>Impianto</b> : " + WebUtility.HtmlEncode(i.ctcodimp.Trim()));
            }

            if (!String.IsNullOrEmpty(i.imrefref))
            {
                sb.Append("<br>");
                sb.Append("<b>Ref.</b> : " + WebUtility.HtmlEncode(i.imrefref.Trim()));
            }

            return sb.ToString();
        }

        public static String formattaRifImpEvredex(Manprog i)
        {
            StringBuilder sb = new StringBuilder();

            // Example: ctcodimp "I1" with immatric "M9" gives "<b>Matricola impianto</b> : I1 -
            // M9". immatric is never shown without ctcodimp.
            if (!String.IsNullOrEmpty(i.ctcodimp))
            {
                sb.Append("<b>Matricola impianto</b> : " + WebUtility.HtmlEncode(i.ctcodimp.Trim()));
                if (!String.IsNullOrEmpty(i.immatric))
                {
                    sb.Append(" - " + WebUtility.HtmlEncode(i.immatric.Trim()));
                }
            }

            // The location line always starts with <br>, so a record with only imubicaz set
            // produces output that begins with a line break.
            if (!String.IsNullOrEmpty(i.imubicaz))
            {
                sb.Append("<br>");
                sb.Append("<b>Ubicazione</b> : " + WebUtility.HtmlEncode(i.imubicaz.Trim()));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Plant-reference HTML for a maintenance record with three independent sections. Location
        /// and serial each start with &lt;br&gt;, so a record without ctcodimp gives output that
        /// begins with &lt;br&gt;.
        /// </summary>
        public static String formattaRifImpDiscovery(Manprog i)
        {
            StringBuilder sb = new StringBuilder();

            if (!String.IsNullOrEmpty(i.ctcodimp))
            {
                sb.Append("<b>N. Impianto</b> : " + WebUtility.HtmlEncode(i.ctcodimp.Trim()));
            }

            if (!String.IsNullOrEmpty(i.imubicaz))
            {
                sb.Append("<br>");
                sb.Append("<b>Ubicazione</b> : " + WebUtility.HtmlEncode(i.imubicaz.Trim()));
            }

            if (!String.IsNullOrEmpty(i.immatric))
            {
                sb.Append("<br>");
                // AppendLine adds Environment.NewLine after the serial, so output that ends with
                // this section has a trailing line break the other sections lack.
                sb.AppendLine("<b>Matricola</b> : " + WebUtility.HtmlEncode(i.immatric.Trim()));
            }

            return sb.ToString();
        }

        //Creo configurazioni output da trasferire in app per popolamenti vari e settings
        private Configurazione_out fillConfigurazione(Configurazioni co)
        {
            // Copies the settings fields listed below one to one from the stored row. aziende_coll
            // and the err_ fields are not set here; configurazioni fills aziende_coll afterwards.
            Configurazione_out co_out = new Configurazione_out();

            co_out.azienda = co.azienda;
            co_out.path_buoni = co.path_buoni;

            co_out.prefisso_buoni_chia = co.prefisso_buoni_chia;
            co_out.prefisso_buoni_man = co.prefisso_buoni_man;

            co_out.ftp_url = co.ftp_url;
            co_out.ftp_usr = co.ftp_usr;
            co_out.ftp_pwd = co.ftp_pwd;
            co_out.ftp_port = co.ftp_port;

            co_out.listino = co.listino;

            co_out.abilita_barcode = co.abilita_barcode;
            co_out.abilita_naviga = co.abilita_naviga;
            co_out.abilita_telefona = co.abilita_telefona;

            co_out.abilita_chiamate = co.abilita_chiamate;
            co_out.abilita_manutenzioni = co.abilita_manutenzioni;

            co_out.chiamate_accetta = co.chiamate_accetta;
            co_out.chiamate_accetta_barcode = co.chiamate_accetta_barcode;
            co_out.chiamate_accetta_offline = co.chiamate_accetta_offline;

            co_out.chiamate_rifiuta = co.chiamate_rifiuta;
            co_out.chiamate_rifiuta_barcode = co.chiamate_rifiuta_barcode;
            co_out.chiamate_rifiuta_offline = co.chiamate_rifiuta_offline;
            co_out.chiamate_chiudi_barcode = co.chiamate_chiudi_barcode;
            co_out.chiamate_firma_barcode = co.chiamate_firma_barcode;
            co_out.chiamate_chiudi_salva_barcode = co.chiamate_chiudi_salva_barcode;
            co_out.chiamate_chiudi_salva_offline = co.chiamate_chiudi_salva_offline;

            co_out.manutenzioni_accetta = co.manutenzioni_accetta;
            co_out.manutenzioni_rifiuta = co.manutenzioni_rifiuta;
            co_out.manutenzioni_accetta_barcode = co.manutenzioni_accetta_barcode;
            co_out.manutenzioni_accetta_offline = co.manutenzioni_accetta_offline;
            co_out.manutenzioni_chiudi_barcode = co.manutenzioni_chiudi_barcode;
            co_out.manutenzioni_firma_barcode = co.manutenzioni_firma_barcode;
            co_out.manutenzioni_chiudi_salva_barcode = co.manutenzioni_chiudi_salva_barcode;
            co_out.manutenzioni_chiudi_salva_offline = co.manutenzioni_chiudi_salva_offline;

            co_out.dpi_checkbox = co.dpi_checkbox;
            co_out.anagrafica = co.anagrafica;
            co_out.stato_finale = co.stato_finale;
            co_out.descrizione_intervento = co.descrizione_intervento;
            co_out.composizione_impianto = co.composizione_impianto;
            co_out.note_intervento = co.note_intervento;
            co_out.esito_intervento = co.esito_intervento;
            co_out.ora_inizio_fine = co.ora_inizio_fine;
            co_out.materiali = co.materiali;
            co_out.diritto_chiamata = co.diritto_chiamata;
            co_out.manodopera = co.manodopera;
            co_out.spese_viaggio = co.spese_viaggio;
            co_out.tipo_pagamento = co.tipo_pagamento;
            co_out.note_pagamento = co.note_pagamento;
            co_out.causale = co.causale;
            co_out.time_sheet = co.time_sheet;
            co_out.time_sheet_offline = co.time_sheet_offline;
            co_out.costo_orario = co.costo_orario;
            co_out.manutenzioni_rifiuta_barcode = co.manutenzioni_rifiuta_barcode;
            co_out.storico_interventi = co.storico_interventi;
            co_out.storico_impianto = co.storico_impianto;
            co_out.ricerca_impianti = co.ricerca_impianti;
            co_out.abilita_data_rapp_edit = co.abilita_data_rapp_edit;

            return co_out;
        }

        /// <summary>
        /// GET configurazioni: reads the tenant claim from the token and loads that tenant's
        /// configuration row. It returns 200 with the row, 404 when the tenant has no row, or 500
        /// with the exception message in err_detail and err_title.
        /// </summary>
        [HttpGet("configurazioni")]
        public async Task<ActionResult<Configurazione_out>> configurazioni(string token)
        {
            string ten = getClaimValueByToken(token, "tenant");
            string usr = getClaimValueByToken(token, "tccodice");

            Configurazione_out output = new Configurazione_out();

            try
            {
                // All rows for the tenant are loaded but only the first is used, so when there are
                // duplicates, the one the query returns first wins.
                var tt = await _config.conf
                          .Where(t => t.azienda == ten)
                          .ToListAsync();

                var m = tt.FirstOrDefault();

                if (m == null)
                {
                    return NotFound();
                }

                output = fillConfigurazione(m);

                Boolean logicaColl = false;
                List<AziendaRif> aziColl = new List<AziendaRif>();

                //Per ora lo abilito solo per discovery
                if (ten == "DISCO")
                {
                    // Linked companies are loaded only when the tenant claim equals "DISCO". For
                    // every other tenant, aziende_coll is an empty list, not null.
                    logicaColl = true;
                }

                if (logicaColl)
                {
                    // _azi_coll is reassigned to the tenant's set before the query below reads it.
                    _azi_coll = getAziendeRifByTenant(ten);

                    var m2 = await _azi_coll
                         .Where(t => t.piazihoc != null && t.piazihoc.Equals(ten))
                           .ToListAsync();

                    // Each matching linked-company row is added to aziColl in the order the query
                    // returns them.
                    if (m2.Any())
                    {
                        foreach (AziendaRif a in m2)
                        {
                            aziColl.Add(a);
                        }
                    }
                }

                // This is assigned on both branches, so clients can iterate aziende_coll without a
                // null check.
                output.aziende_coll = aziColl;

                return StatusCode(200, output);
            }
            catch (Exception e)
            {
                // If the failure happens after fillConfigurazione, output already holds the copied
                // settings and goes back in the 500 body together with the error fields.
                String msgErr = "Errore: " + e.Message;
                output.err_detail = msgErr;
                output.err_title = msgErr;
                output.err_status_code = "500";
                return StatusCode(500, output);
            }
        }

        /// <summary>
        /// POST configurazioni/add: inserts the posted Configurazioni row as received and echoes it
        /// back with 200. On failure it returns 500 with the inner exception's message when there
        /// is one, otherwise the outer message.
        /// </summary>
        [HttpPost]
        [Route("configurazioni/add")]
        //Aggiungo conf
        public async Task<ActionResult<Configurazione_out>> addConfigurazione([FromBody] Configurazioni model, string token)
        {
            string ten2 = getClaimValueByToken(token, "tenant2");

            try
            {
                // Commit is reached only after SaveChangesAsync succeeds. If SaveChangesAsync
                // throws, the transaction is disposed uncommitted and the insert is rolled back.
                using (var transaction = _config.Database.BeginTransaction())
                {
                    await _config.conf.AddAsync(model);
                    await _config.SaveChangesAsync();
                    transaction.Commit();
                }

                return StatusCode(200, model);
            }
            catch (Exception e)
            {
                String msgErr = e.InnerException != null ? e.InnerException.Message : e.Message;
                return StatusCode(500, msgErr);
            }
        }

        //Riempio il token per impostarlo sul db
        private Token fillTokenByInput(string tokenDevice, string tokenLogin)
        {
            // Builds a Token row but does not save it. Tenant and user come from the login token's
            // claims, the device token is stored as given, and ts takes the server's local time.
            Token t = new Token();

            //Tenant , usr e token
            string ten = getClaimValueByToken(tokenLogin, "tenant");
            string usr = getClaimValueByToken(tokenLogin, "tccodice");

            t.tenant = ten;
            t.usr = usr;
            t.token = tokenDevice;
            t.ts = DateTime.Now;

            return t;
        }

        /// <summary>
        /// Removes the given Token row and commits in its own transaction on _tokens. An exception
        /// from SaveChangesAsync reaches the caller, and the removal is rolled back when the
        /// transaction is disposed.
        /// </summary>
        private async Task deleteToken(Token t)
        {
            using (var transaction = _tokens.Database.BeginTransaction())
            {
                _tokens.tok.Remove(t);
                await _tokens.SaveChangesAsync();
                transaction.Commit();
            }
        }

        /// <summary>
        /// Adds the given Token row, for example one built by fillTokenByInput, and commits it in
        /// its own transaction on _tokens. A failure reaches the caller without a commit.
        /// </summary>
        private async Task insertToken(Token t)
        {
            using (var transaction = _tokens.Database.BeginTransaction())
            {
                await _tokens.tok.AddAsync(t);
                await _tokens.SaveChangesAsync();
                transaction.Commit();
            }
        }
    }
}
