/*
 * Turns one stored call (Chiamate) into the outgoing Chiamate_out record for a given tenant code.
 * Most fields are copied straight across. Four fields are built by separate switch statements on
 * the tenant, and each switch has its own tenant list, so a tenant can take a custom formatter in
 * one switch and the default in another. The three text fields share a single StringBuilder that
 * is cleared after each switch, and the fourth field is a label-to-value dictionary. Tenant
 * formatting is handed to helper methods, and the OBVOVIK2 reference block also calls a lookup
 * keyed on the call's reference field.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using DalnoVia.Models;
using Microsoft.AspNetCore.Mvc;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Builds the record sent to technicians' apps from a stored call. The tenant code picks
        /// how four derived fields are formatted: the printable address, the plant summary line,
        /// the plant reference block and the extra labelled fields in altri. Every other field is
        /// copied across unchanged.
        /// </summary>
        private Chiamate_out fillChiamateOut (Chiamate i, string tenant)
        {
            // A new output object is built on every call, and the input record i is only read in
            // this method, never assigned. A null i throws a NullReferenceException on the first
            // field read below.
            Chiamate_out c = new Chiamate_out();
            // The plain copies can run in any order relative to the switches, because every
            // derived field below is computed from i and none reads back from c.
            c.chcodazi = i.chcodazi;
            c.chserial = i.chserial;
            c.chstato = i.chstato;
            c.chtchiam = i.chtchiam;
            c.chdtapp = i.chdtapp;
            c.choraaPI = i.choraaPI;
            c.chminapi = i.chminapi;
            c.chnote = i.chnote;
            c.chcodimp = i.chcodimp;
            c.csdescr = i.csdescr;
            c.antelefo = i.antelefo;
            c.andescri = i.andescri;
            // The five address parts are copied raw here. The formatted texts built below trim and
            // HTML-encode them, so these fields keep any padding from the store.
            c.imindiri1 = i.imindiri1;
            c.imindiri2 = i.imindiri2;
            c.imindiri3 = i.imindiri3;
            c.imindiri4 = i.imindiri4;
            c.imindiri5 = i.imindiri5;
            c.imlocali = i.imlocali;
            // imrefref is also the raw value of the REF entry in altri for LORMEDEX, GITSR and
            // LIFTA.
            c.imrefref = i.imrefref;

            // One builder is reused by all three text switches. Only the inline branches append to
            // it. Branches that call a helper leave it untouched, so it stays empty for them.
            StringBuilder sb = new StringBuilder();
            string indirizzoStampa = string.Empty;
            // LORMEDEX, GITSR and LIFTA all share the Evredex formatter, and DISCO has its own. Text
            // produced by those helpers is used as is, without the SPETT.LE prefix added in the
            // branches below.
            switch (tenant )
            {
                // Tenant matching is an exact, case-sensitive string comparison. A code in another
                // letter case, an unknown code or a null tenant falls to the default branch.
                case "LORMEDEX":
                    // Each helper gets the whole input record, and its return value is stored as
                    // it is. Any trimming or encoding of that text happens inside the helper.
                    indirizzoStampa = formattaIndirizzoStampaEvredex(i);
                    break;
                case "GITSR":
                    indirizzoStampa = formattaIndirizzoStampaEvredex(i);
                    break;
                case "LIFTA":
                    indirizzoStampa = formattaIndirizzoStampaEvredex(i);
                    break;
                case "DISCO":
                    indirizzoStampa = formattaIndirizzoStampaDiscovery(i);
                    break;
                // This branch differs from the default in one way: the line break after the
                // customer name is written even when the name is empty. A OBVOVIK2 address
                // therefore always starts with the label line followed by a break. The default
                // drops the break when there is no name.
                case "OBVOVIK2":
                    // The label is bold HTML markup, so the text is meant for an HTML view. Each
                    // text part after it is HTML-encoded, so characters such as < or & in stored
                    // data show as text and are not read as markup.
                    sb.Append("<b>SPETT.LE :</b>");
                    // andescri is encoded but not trimmed, unlike the address parts below, so any
                    // padding stored with the name is kept before the added space.
                    sb.Append(string.IsNullOrEmpty(i.andescri) ? string.Empty : WebUtility.HtmlEncode(i.andescri) + " ");
                    sb.Append("<br>");
                    sb.Append(string.IsNullOrEmpty(i.imindiri1) ? string.Empty : WebUtility.HtmlEncode(i.imindiri1.Trim()) + " ");
                    sb.Append(string.IsNullOrEmpty(i.imindiri2) ? string.Empty : WebUtility.HtmlEncode(i.imindiri2.Trim()) + " ");
                    // imindiri3 is a nullable value, checked with HasValue, written with ToString
                    // and not encoded. With no value it adds nothing, not even its separating
                    // space.
                    sb.Append(!i.imindiri3.HasValue ? string.Empty : i.imindiri3.ToString() + " ");
                    sb.Append(string.IsNullOrEmpty(i.imindiri4) ? string.Empty : WebUtility.HtmlEncode(i.imindiri4.Trim()) + " ");
                    // The last part has no trailing space. If imindiri5 is empty, the text ends
                    // with the space left after the last non-empty part.
                    sb.Append(string.IsNullOrEmpty(i.imindiri5) ? string.Empty : WebUtility.HtmlEncode(i.imindiri5.Trim()));
                    // Example with andescri empty, imindiri1 "Via Po" and imindiri3 5: the result
                    // is "<b>SPETT.LE :</b><br>Via Po 5 ", with the break still present.
                    indirizzoStampa = sb.ToString();
                    break;
                default:
                    sb.Append("<b>SPETT.LE :</b>");
                    // Example: andescri "Cond. A", imindiri1 " Via Po ", imindiri3 5 and the other
                    // parts empty give "<b>SPETT.LE :</b>Cond. A <br>Via Po 5 ". With andescri
                    // empty the same call gives "<b>SPETT.LE :</b>Via Po 5 ".
                    if (!string.IsNullOrEmpty(i.andescri))
                    {
                        sb.Append(WebUtility.HtmlEncode(i.andescri) + " ");
                        sb.Append("<br>");
                    }
                    // Each present part is followed by one space, and absent parts add nothing. A
                    // part made only of whitespace passes IsNullOrEmpty and becomes a lone space
                    // after Trim, which can leave a double gap.
                    sb.Append(string.IsNullOrEmpty(i.imindiri1) ? string.Empty : WebUtility.HtmlEncode(i.imindiri1.Trim()) + " ");
                    sb.Append(string.IsNullOrEmpty(i.imindiri2) ? string.Empty : WebUtility.HtmlEncode(i.imindiri2.Trim()) + " ");
                    sb.Append(!i.imindiri3.HasValue ? string.Empty : i.imindiri3.ToString() + " ");
                    sb.Append(string.IsNullOrEmpty(i.imindiri4) ? string.Empty : WebUtility.HtmlEncode(i.imindiri4.Trim()) + " ");
                    sb.Append(string.IsNullOrEmpty(i.imindiri5) ? string.Empty : WebUtility.HtmlEncode(i.imindiri5.Trim()));
                    indirizzoStampa = sb.ToString();
                    break;
            }
            // ToString has already copied the builder's text into a new string, so clearing the
            // builder next does not change the stored address.
            c.indirizzo_stampa = indirizzoStampa;
            // This clear is needed because the default plant line below appends to the same
            // builder. Without it, the plant line would start with the address text.
            sb.Clear();
            string impianto = string.Empty;
            // The plant summary line is chosen separately from the address. That is why BELRITRO and
            // VIRTU have their own formatters here but fall back to the default address above, and
            // why DISCO uses the default here but not above.
            switch (tenant)
            {
                case "LORMEDEX":
                    // LORMEDEX, GITSR and LIFTA share a helper again here, just as they do in the
                    // address switch.
                    impianto = formattaItemChiamateEvredex(i);
                    break;
                case "GITSR":
                    impianto = formattaItemChiamateEvredex(i);
                    break;
                case "LIFTA":
                    impianto = formattaItemChiamateEvredex(i);
                    break;
                case "BELRITRO":
                    // BELRITRO has no case in any other switch, so it takes the default address
                    // and reference block and gets an empty altri dictionary.
                    impianto = formattaItemChiamateZalvonor(i);
                    break;
                case "VIRTU":
                    // VIRTU also appears only in this switch, so apart from this line its record
                    // follows the defaults and its altri is empty.
                    impianto = formattaItemChiamateVT(i);
                    break;
                default:
                    // Unlike the address, the plant line has no customer name and no SPETT.LE
                    // label, and every part, including imindiri5, ends with a space.
                    sb.Append(string.IsNullOrEmpty(i.imindiri1) ? string.Empty : WebUtility.HtmlEncode(i.imindiri1.Trim()) + " ");
                    sb.Append(string.IsNullOrEmpty(i.imindiri2) ? string.Empty : WebUtility.HtmlEncode(i.imindiri2.Trim()) + " ");
                    sb.Append(!i.imindiri3.HasValue ? string.Empty : i.imindiri3.ToString() + " ");
                    sb.Append(string.IsNullOrEmpty(i.imindiri4) ? string.Empty : WebUtility.HtmlEncode(i.imindiri4.Trim()) + " ");
                    sb.Append(string.IsNullOrEmpty(i.imindiri5) ? string.Empty : WebUtility.HtmlEncode(i.imindiri5.Trim()) + " ");
                    // The postal code and locality have a space on both sides, which doubles the
                    // gap after the part before them. Example: imindiri1 "Via Po", imindiri3 5,
                    // imcodcap "10100", imlocali "Torino" and chcodimp "IMP1" give "Via Po 5
                    // 10100  Torino <br><b>Impianto</b> : IMP1".
                    sb.Append(string.IsNullOrEmpty(i.imcodcap) ? string.Empty : " " + WebUtility.HtmlEncode(i.imcodcap.Trim()) + " ");
                    sb.Append(string.IsNullOrEmpty(i.imlocali) ? string.Empty : " " + WebUtility.HtmlEncode(i.imlocali.Trim()) + " ");
                    // The <br> and the plant code line are added together and only when chcodimp
                    // has text. A call without a plant code ends the line with the trailing space
                    // of its last part.
                    if (!string.IsNullOrEmpty(i.chcodimp))
                    {
                        sb.Append("<br>");
                        sb.Append("<b>Impianto</b> : " + WebUtility.HtmlEncode(i.chcodimp.Trim()));
                    }
                    impianto = sb.ToString();
                    break;
            }
            c.impianto_list = impianto;
            // This clear is needed for the same reason as the earlier one, because the inline
            // reference branches below append to the builder.
            sb.Clear();
            string riferimentoImpianto = string.Empty;
            // The reference block uses a third tenant mapping. CALVEBEX appears here and in altri but
            // takes the defaults for the address and the plant line.
            switch( tenant )
            {
                case "LORMEDEX":
                    // LORMEDEX, GITSR and LIFTA use one helper in each of the three text switches
                    // and also share the four-entry altri list further down.
                    riferimentoImpianto = formattaRiferimentoImpiantoEvredex(i);
                    break;
                case "GITSR":
                    riferimentoImpianto = formattaRiferimentoImpiantoEvredex(i);
                    break;
                case "LIFTA":
                    riferimentoImpianto = formattaRiferimentoImpiantoEvredex(i);
                    break;
                case "DISCO":
                    // DISCO gets its reference block from its own helper, which matches the helper
                    // it uses for the address.
                    riferimentoImpianto = formattaRiferimentoImpiantoDiscovery(i);
                    break;
                case "CALVEBEX":
                    // CALVEBEX is the only tenant that uses formattaRiferimentoImpiantoPriroza.
                    riferimentoImpianto = formattaRiferimentoImpiantoPriroza(i);
                    break;
                // OBVOVIK2 writes its reference block inline. It has no case in the altri switch,
                // so it gets an empty dictionary.
                case "OBVOVIK2":
                    // AppendLine ends each entry with Environment.NewLine, not the <br> used in
                    // the other two texts, so the block always ends with a newline. The plant
                    // number line is written whatever chcodimp holds, so an empty code leaves the
                    // label with nothing after it.
                    sb.AppendLine("<b>N. Impianto: </b> " + WebUtility.HtmlEncode(i.chcodimp));
                    // The location line is optional, unlike the plant number line. imubicaz is
                    // encoded but not trimmed.
                    if (!string.IsNullOrEmpty(i.imubicaz))
                        sb.AppendLine("<b>Ubicazione: </b> " + WebUtility.HtmlEncode(i.imubicaz));
                    // The lookup runs only when chrifer has text, so a call with no reference
                    // never calls getCommessaObvovikBySerial.
                    if (!string.IsNullOrEmpty(i.chrifer))
                    {
                        // The result is HTML-encoded and written only when it has text. An empty
                        // or null result leaves the block with just the plant lines.
                        string commessa = getCommessaObvovikBySerial(i.chrifer);
                        if (!string.IsNullOrEmpty(commessa))
                            sb.AppendLine("<b>Commessa: </b> " + WebUtility.HtmlEncode(commessa));
                    }
                    riferimentoImpianto = sb.ToString();
                    break;
                default:
                    // This matches the OBVOVIK2 block without the lookup. Example: chcodimp "IMP1"
                    // and imubicaz "Scala B" give "<b>N. Impianto: </b> IMP1" and "<b>Ubicazione:
                    // </b> Scala B", each followed by a newline.
                    sb.AppendLine("<b>N. Impianto: </b> " + WebUtility.HtmlEncode(i.chcodimp));
                    if (!string.IsNullOrEmpty(i.imubicaz))
                        sb.AppendLine("<b>Ubicazione: </b> " + WebUtility.HtmlEncode(i.imubicaz));
                    riferimentoImpianto = sb.ToString();
                    break;
            }
            c.riferimento_impianto = riferimentoImpianto;
            // This clears the builder after the last text switch. Nothing below appends to it.
            sb.Clear();
            // imcodcap and imlocali are copied raw here, even though the default plant line above
            // already embeds their trimmed and encoded forms.
            c.imcodcap = i.imcodcap;
            c.imcomune = i.imcomune;
            c.improvin = i.improvin;
            c.imcodnaz = i.imcodnaz;
            c.immatric = i.immatric;
            c.imnumimp = i.imnumimp;
            c.imubicaz = i.imubicaz;
            c.tcdescri = i.tcdescri;
            c.tccodice = i.tccodice;
            // The report and voucher serial and type fields, and the error fields after them, pass
            // through as stored. This method neither reads nor derives anything from them.
            c.ser_rapp_ic = i.ser_rapp_ic;
            c.tipo_rapp_ic = i.tipo_rapp_ic;
            c.ic = i.ic;
            c.ser_rapp_rif = i.ser_rapp_rif;
            c.tipo_rapp_rif = i.tipo_rapp_rif;
            c.rif = i.rif;
            c.ser_rapp_chiu = i.ser_rapp_chiu;
            c.tipo_rapp_chiu = i.tipo_rapp_chiu;
            c.ser_buono_chiu = i.ser_buono_chiu;
            c.err_title = i.err_title;
            c.err_detail = i.err_detail;
            c.err_status_code = i.err_status_code;
            // ancodice is also repeated as text under the label Codice cliente in the long altri
            // lists.
            c.ancodice = i.ancodice;
            c.chiamata = i.chiamata;
            c.spe_viaggio = i.spe_viaggio;
            // chnumero is copied here with its own type, while the long altri lists carry it as
            // text under Numero chiamata.
            c.chnumero = i.chnumero;
            // altri holds the tenant-specific labelled fields, and the key is the label shown to
            // the technician.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            switch( tenant )
            {
                case "LORMEDEX":
                    // Every entry is added even when its source is empty, with an empty string as
                    // the value, so these tenants always get the same four keys. Text values pass
                    // through without trimming or HTML encoding, unlike the three text fields
                    // above.
                    dict.Add( "Esercizio ", string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese );
                    dict.Add( "REF ", string.IsNullOrEmpty(i.imrefref) ? string.Empty : i.imrefref );
                    dict.Add( "Riferimento:", string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer );
                    dict.Add( "Telefono rif.:", string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef );
                    break;
                case "GITSR":
                    dict.Add("Esercizio ", string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese);
                    dict.Add("REF ", string.IsNullOrEmpty(i.imrefref) ? string.Empty : i.imrefref);
                    dict.Add("Riferimento:", string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer);
                    dict.Add("Telefono rif.:", string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef);
                    break;
                case "LIFTA":
                    dict.Add("Esercizio ", string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese);
                    dict.Add("REF ", string.IsNullOrEmpty(i.imrefref) ? string.Empty : i.imrefref);
                    dict.Add("Riferimento:", string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer);
                    dict.Add("Telefono rif.:", string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef);
                    break;
                // CALVEBEX, LABSE, DISCO and VELRIDOR use the same long field list with the same labels
                // in the same order. A label added to one of them only appears for that tenant.
                case "CALVEBEX":
                    // Values in this list are stored raw, with no trimming and no HTML encoding.
                    // Empty or null strings become empty strings, and every key is present for
                    // every call.
                    dict.Add( "Esercizio", string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese );
                    dict.Add( "Tipo", string.IsNullOrEmpty(i.chtipo) ? string.Empty : i.chtipo );
                    // Fields tested through ToString are not strings. If such a field is a
                    // nullable type with no value, ToString returns an empty string and the entry
                    // gets an empty value. Any other value always yields text, so the check only
                    // matters in the nullable case.
                    dict.Add( "Numero chiamata", string.IsNullOrEmpty(i.chnumero.ToString()) ? string.Empty : i.chnumero.ToString() );
                    // Dates and numbers go through ToString with no format given. For
                    // culture-sensitive types such as DateTime and decimal, the text follows the
                    // current culture of the running thread.
                    dict.Add( "Data chiamata", string.IsNullOrEmpty(i.chdata.ToString()) ? string.Empty : i.chdata.ToString() );
                    dict.Add( "Ora inserimento chiamata", string.IsNullOrEmpty(i.chora.ToString()) ? string.Empty : i.chora.ToString() );
                    dict.Add( "Min inserimento chiamata", string.IsNullOrEmpty(i.chmin.ToString()) ? string.Empty : i.chmin.ToString() );
                    dict.Add( "Operatore assegnazione", string.IsNullOrEmpty(i.chopass.ToString()) ? string.Empty : i.chopass.ToString() );
                    dict.Add( "Operatore chiusura", string.IsNullOrEmpty(i.chopchi.ToString()) ? string.Empty : i.chopchi.ToString() );
                    dict.Add( "Azienda impianto", string.IsNullOrEmpty(i.chaziimp) ? string.Empty : i.chaziimp );
                    dict.Add( "Ora appuntamento fine", string.IsNullOrEmpty(i.choraapf.ToString()) ? string.Empty : i.choraapf.ToString() );
                    dict.Add( "Min appuntamento fine", string.IsNullOrEmpty(i.chminapf.ToString()) ? string.Empty : i.chminapf.ToString() );
                    dict.Add( "Riferimento chiamata", string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer );
                    dict.Add( "Riferimento telefono", string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef );
                    dict.Add( "Codice segnalazione", string.IsNullOrEmpty(i.chcodseg) ? string.Empty : i.chcodseg );
                    dict.Add( "Fermo impianto", string.IsNullOrEmpty(i.chstopi) ? string.Empty : i.chstopi );
                    dict.Add( "Data assegnazione chiamata", string.IsNullOrEmpty(i.chdtass.ToString()) ? string.Empty : i.chdtass.ToString() );
                    dict.Add( "Ora assegnazione chiamata", string.IsNullOrEmpty(i.chorass.ToString()) ? string.Empty : i.chorass.ToString() );
                    dict.Add( "Min assegnazione chiamata", string.IsNullOrEmpty(i.chminass.ToString()) ? string.Empty : i.chminass.ToString() );
                    dict.Add( "Data chiusura chiamata", string.IsNullOrEmpty(i.chdtchi.ToString()) ? string.Empty : i.chdtchi.ToString() );
                    dict.Add( "Ora chiusura chiamata", string.IsNullOrEmpty(i.chorachi.ToString()) ? string.Empty : i.chorachi.ToString() );
                    dict.Add( "Min chiusura chiamata", string.IsNullOrEmpty(i.chminchi.ToString()) ? string.Empty : i.chminchi.ToString() );
                    dict.Add( "Data inizio intervento", string.IsNullOrEmpty(i.chdtlin.ToString()) ? string.Empty : i.chdtlin.ToString() );
                    dict.Add( "Ora inizio intervento", string.IsNullOrEmpty(i.chorali.ToString()) ? string.Empty : i.chorali.ToString() );
                    dict.Add( "Min inizio intervento", string.IsNullOrEmpty(i.chminli.ToString()) ? string.Empty : i.chminli.ToString() );
                    dict.Add( "Data fine intervento", string.IsNullOrEmpty(i.chdtlfi.ToString()) ? string.Empty : i.chdtlfi.ToString() );
                    dict.Add( "Ora fine intervento", string.IsNullOrEmpty(i.choralf.ToString()) ? string.Empty : i.choralf.ToString() );
                    dict.Add( "Min fine intervento", string.IsNullOrEmpty(i.chminlf.ToString()) ? string.Empty : i.chminlf.ToString() );
                    dict.Add( "Numero 1 rapportino futuro", string.IsNullOrEmpty(i.chnrap1.ToString()) ? string.Empty : i.chnrap1.ToString() );
                    dict.Add( "Serie 1 rapportino futuro", string.IsNullOrEmpty(i.chsrap1) ? string.Empty : i.chsrap1 );
                    dict.Add( "Numero 2 rapportino futuro", string.IsNullOrEmpty(i.chnrap2.ToString()) ? string.Empty : i.chnrap2.ToString() );
                    dict.Add( "Modalità raccolta chiamata", string.IsNullOrEmpty(i.chmodrac) ? string.Empty : i.chmodrac );
                    dict.Add( "Numero chiamata per impianto per anno", string.IsNullOrEmpty(i.chprgann.ToString()) ? string.Empty : i.chprgann.ToString() );
                    dict.Add( "Importo manodopera", string.IsNullOrEmpty(i.chimpman.ToString()) ? string.Empty : i.chimpman.ToString() );
                    dict.Add( "Percentuale manodopera", string.IsNullOrEmpty(i.chperman.ToString()) ? string.Empty : i.chperman.ToString() );
                    dict.Add( "Stampa manodopera", string.IsNullOrEmpty(i.chflstim) ? string.Empty : i.chflstim );
                    dict.Add( "Chiusura da remoto", string.IsNullOrEmpty(i.chfleste) ? string.Empty : i.chfleste );
                    dict.Add( "Riferimento seriale importazione", string.IsNullOrEmpty(i.chserext) ? string.Empty : i.chserext );
                    dict.Add( "Descrizione impianto", string.IsNullOrEmpty(i.imdescri) ? string.Empty : i.imdescri );
                    dict.Add( "Tipo impianto", string.IsNullOrEmpty(i.imtipoim) ? string.Empty : i.imtipoim );
                    // Several labels, such as this one, end with a space. A client that reads an
                    // entry by label must use the exact text, including that space.
                    dict.Add( "Matricola impianto ", string.IsNullOrEmpty(i.immatric) ? string.Empty : i.immatric );
                    dict.Add( "Numero impianto ", string.IsNullOrEmpty(i.imnumimp) ? string.Empty : i.imnumimp );
                    dict.Add( "Ultimo amministratore ", string.IsNullOrEmpty(i.imultamm) ? string.Empty : i.imultamm );
                    dict.Add( "Desc Ultimo amministratore ", string.IsNullOrEmpty(i.imultdam) ? string.Empty : i.imultdam );
                    dict.Add( "Telefono Ult. Amministratore", string.IsNullOrEmpty(i.imulttam) ? string.Empty : i.imulttam );
                    dict.Add( "Ubicazione impianto", string.IsNullOrEmpty(i.imubicaz) ? string.Empty : i.imubicaz );
                    dict.Add( "Zona manutenzione", string.IsNullOrEmpty(i.imzonman) ? string.Empty : i.imzonman );
                    dict.Add( "Pubblico/privato", string.IsNullOrEmpty(i.imflpupr) ? string.Empty : i.imflpupr );
                    dict.Add( "Zona chiamate", string.IsNullOrEmpty(i.imzonchi) ? string.Empty : i.imzonchi );
                    dict.Add( "Zona supervisione", string.IsNullOrEmpty(i.imzonsup) ? string.Empty : i.imzonsup );
                    // This is the only entry here tested with HasValue. The result is the same as
                    // the ToString check used elsewhere, because a nullable with no value prints
                    // as an empty string.
                    dict.Add( "Data inizio manutenzione", !i.imdainma.HasValue ? string.Empty : i.imdainma.ToString() );
                    dict.Add( "Data fine manutenzione", string.IsNullOrEmpty(i.imdafima.ToString()) ? string.Empty : i.imdafima.ToString() );
                    dict.Add( "Data costruzione", string.IsNullOrEmpty(i.imdatcos.ToString()) ? string.Empty : i.imdatcos.ToString() );
                    dict.Add( "Numero telesoccorso ", string.IsNullOrEmpty(i.imteleso) ? string.Empty : i.imteleso );
                    dict.Add( "Email cliente", string.IsNullOrEmpty(i.an_email) ? string.Empty : i.an_email );
                    dict.Add( "Ultimo cliente", string.IsNullOrEmpty(i.imultcli) ? string.Empty : i.imultcli );
                    dict.Add( "Codice cliente", string.IsNullOrEmpty(i.ancodice) ? string.Empty : i.ancodice );
                    // The CALVEBEX list ends here with 57 entries. The LABSE, DISCO and VELRIDOR
                    // lists below repeat these labels and sources one for one.
                    dict.Add( "Tipo anagrafica", string.IsNullOrEmpty(i.antipcon) ? string.Empty : i.antipcon );
                    break;
                // LABSE has no case in the three text switches above, so only its altri sets it
                // apart from a tenant with no case anywhere.
                case "LABSE":
                    dict.Add( "Esercizio", string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese );
                    dict.Add( "Tipo", string.IsNullOrEmpty(i.chtipo) ? string.Empty : i.chtipo );
                    dict.Add( "Numero chiamata", string.IsNullOrEmpty(i.chnumero.ToString()) ? string.Empty : i.chnumero.ToString() );
                    dict.Add( "Data chiamata", string.IsNullOrEmpty(i.chdata.ToString()) ? string.Empty : i.chdata.ToString() );
                    dict.Add( "Ora inserimento chiamata", string.IsNullOrEmpty(i.chora.ToString()) ? string.Empty : i.chora.ToString() );
                    dict.Add( "Min inserimento chiamata", string.IsNullOrEmpty(i.chmin.ToString()) ? string.Empty : i.chmin.ToString() );
                    dict.Add( "Operatore assegnazione", string.IsNullOrEmpty(i.chopass.ToString()) ? string.Empty : i.chopass.ToString() );
                    dict.Add( "Operatore chiusura", string.IsNullOrEmpty(i.chopchi.ToString()) ? string.Empty : i.chopchi.ToString() );
                    dict.Add( "Azienda impianto", string.IsNullOrEmpty(i.chaziimp) ? string.Empty : i.chaziimp );
                    dict.Add( "Ora appuntamento fine", string.IsNullOrEmpty(i.choraapf.ToString()) ? string.Empty : i.choraapf.ToString() );
                    dict.Add( "Min appuntamento fine", string.IsNullOrEmpty(i.chminapf.ToString()) ? string.Empty : i.chminapf.ToString() );
                    dict.Add( "Riferimento chiamata", string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer );
                    dict.Add( "Riferimento telefono", string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef );
                    dict.Add( "Codice segnalazione", string.IsNullOrEmpty(i.chcodseg) ? string.Empty : i.chcodseg );
                    dict.Add( "Fermo impianto", string.IsNullOrEmpty(i.chstopi) ? string.Empty : i.chstopi );
                    dict.Add( "Data assegnazione chiamata", string.IsNullOrEmpty(i.chdtass.ToString()) ? string.Empty : i.chdtass.ToString() );
                    dict.Add( "Ora assegnazione chiamata", string.IsNullOrEmpty(i.chorass.ToString()) ? string.Empty : i.chorass.ToString() );
                    dict.Add( "Min assegnazione chiamata", string.IsNullOrEmpty(i.chminass.ToString()) ? string.Empty : i.chminass.ToString() );
                    dict.Add( "Data chiusura chiamata", string.IsNullOrEmpty(i.chdtchi.ToString()) ? string.Empty : i.chdtchi.ToString() );
                    dict.Add( "Ora chiusura chiamata", string.IsNullOrEmpty(i.chorachi.ToString()) ? string.Empty : i.chorachi.ToString() );
                    dict.Add( "Min chiusura chiamata", string.IsNullOrEmpty(i.chminchi.ToString()) ? string.Empty : i.chminchi.ToString() );
                    dict.Add( "Data inizio intervento", string.IsNullOrEmpty(i.chdtlin.ToString()) ? string.Empty : i.chdtlin.ToString() );
                    dict.Add( "Ora inizio intervento", string.IsNullOrEmpty(i.chorali.ToString()) ? string.Empty : i.chorali.ToString() );
                    dict.Add( "Min inizio intervento", string.IsNullOrEmpty(i.chminli.ToString()) ? string.Empty : i.chminli.ToString() );
                    dict.Add( "Data fine intervento", string.IsNullOrEmpty(i.chdtlfi.ToString()) ? string.Empty : i.chdtlfi.ToString() );
                    dict.Add( "Ora fine intervento", string.IsNullOrEmpty(i.choralf.ToString()) ? string.Empty : i.choralf.ToString() );
                    dict.Add( "Min fine intervento", string.IsNullOrEmpty(i.chminlf.ToString()) ? string.Empty : i.chminlf.ToString() );
                    dict.Add( "Numero 1 rapportino futuro", string.IsNullOrEmpty(i.chnrap1.ToString()) ? string.Empty : i.chnrap1.ToString() );
                    dict.Add( "Serie 1 rapportino futuro", string.IsNullOrEmpty(i.chsrap1) ? string.Empty : i.chsrap1 );
                    dict.Add( "Numero 2 rapportino futuro", string.IsNullOrEmpty(i.chnrap2.ToString()) ? string.Empty : i.chnrap2.ToString() );
                    dict.Add( "Modalità raccolta chiamata", string.IsNullOrEmpty(i.chmodrac) ? string.Empty : i.chmodrac );
                    dict.Add( "Numero chiamata per impianto per anno", string.IsNullOrEmpty(i.chprgann.ToString()) ? string.Empty : i.chprgann.ToString() );
                    dict.Add( "Importo manodopera", string.IsNullOrEmpty(i.chimpman.ToString()) ? string.Empty : i.chimpman.ToString() );
                    dict.Add( "Percentuale manodopera", string.IsNullOrEmpty(i.chperman.ToString()) ? string.Empty : i.chperman.ToString() );
                    dict.Add( "Stampa manodopera", string.IsNullOrEmpty(i.chflstim) ? string.Empty : i.chflstim );
                    dict.Add( "Chiusura da remoto", string.IsNullOrEmpty(i.chfleste) ? string.Empty : i.chfleste );
                    dict.Add( "Riferimento seriale importazione", string.IsNullOrEmpty(i.chserext) ? string.Empty : i.chserext );
                    dict.Add( "Descrizione impianto", string.IsNullOrEmpty(i.imdescri) ? string.Empty : i.imdescri );
                    dict.Add( "Tipo impianto", string.IsNullOrEmpty(i.imtipoim) ? string.Empty : i.imtipoim );
                    dict.Add( "Matricola impianto ", string.IsNullOrEmpty(i.immatric) ? string.Empty : i.immatric );
                    dict.Add( "Numero impianto ", string.IsNullOrEmpty(i.imnumimp) ? string.Empty : i.imnumimp );
                    dict.Add( "Ultimo amministratore ", string.IsNullOrEmpty(i.imultamm) ? string.Empty : i.imultamm );
                    dict.Add( "Desc Ultimo amministratore ", string.IsNullOrEmpty(i.imultdam) ? string.Empty : i.imultdam );
                    dict.Add( "Telefono Ult. Amministratore", string.IsNullOrEmpty(i.imulttam) ? string.Empty : i.imulttam );
                    dict.Add( "Ubicazione impianto", string.IsNullOrEmpty(i.imubicaz) ? string.Empty : i.imubicaz );
                    dict.Add( "Zona manutenzione", string.IsNullOrEmpty(i.imzonman) ? string.Empty : i.imzonman );
                    dict.Add( "Pubblico/privato", string.IsNullOrEmpty(i.imflpupr) ? string.Empty : i.imflpupr );
                    dict.Add( "Zona chiamate", string.IsNullOrEmpty(i.imzonchi) ? string.Empty : i.imzonchi );
                    dict.Add( "Zona supervisione", string.IsNullOrEmpty(i.imzonsup) ? string.Empty : i.imzonsup );
                    dict.Add( "Data inizio manutenzione", !i.imdainma.HasValue ? string.Empty : i.imdainma.ToString() );
                    dict.Add( "Data fine manutenzione", string.IsNullOrEmpty(i.imdafima.ToString()) ? string.Empty : i.imdafima.ToString() );
                    dict.Add( "Data costruzione", string.IsNullOrEmpty(i.imdatcos.ToString()) ? string.Empty : i.imdatcos.ToString() );
                    dict.Add( "Numero telesoccorso ", string.IsNullOrEmpty(i.imteleso) ? string.Empty : i.imteleso );
                    dict.Add( "Email cliente", string.IsNullOrEmpty(i.an_email) ? string.Empty : i.an_email );
                    dict.Add( "Ultimo cliente", string.IsNullOrEmpty(i.imultcli) ? string.Empty : i.imultcli );
                    dict.Add( "Codice cliente", string.IsNullOrEmpty(i.ancodice) ? string.Empty : i.ancodice );
                    dict.Add( "Tipo anagrafica", string.IsNullOrEmpty(i.antipcon) ? string.Empty : i.antipcon );
                    break;
                // DISCO also has its own address and reference helpers, so three of its four
                // derived fields differ from the default. Only its plant line uses the default.
                case "DISCO":
                    dict.Add( "Esercizio", string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese );
                    dict.Add( "Tipo", string.IsNullOrEmpty(i.chtipo) ? string.Empty : i.chtipo );
                    dict.Add( "Numero chiamata", string.IsNullOrEmpty(i.chnumero.ToString()) ? string.Empty : i.chnumero.ToString() );
                    dict.Add( "Data chiamata", string.IsNullOrEmpty(i.chdata.ToString()) ? string.Empty : i.chdata.ToString() );
                    dict.Add( "Ora inserimento chiamata", string.IsNullOrEmpty(i.chora.ToString()) ? string.Empty : i.chora.ToString() );
                    dict.Add( "Min inserimento chiamata", string.IsNullOrEmpty(i.chmin.ToString()) ? string.Empty : i.chmin.ToString() );
                    dict.Add( "Operatore assegnazione", string.IsNullOrEmpty(i.chopass.ToString()) ? string.Empty : i.chopass.ToString() );
                    dict.Add( "Operatore chiusura", string.IsNullOrEmpty(i.chopchi.ToString()) ? string.Empty : i.chopchi.ToString() );
                    dict.Add( "Azienda impianto", string.IsNullOrEmpty(i.chaziimp) ? string.Empty : i.chaziimp );
                    dict.Add( "Ora appuntamento fine", string.IsNullOrEmpty(i.choraapf.ToString()) ? string.Empty : i.choraapf.ToString() );
                    dict.Add( "Min appuntamento fine", string.IsNullOrEmpty(i.chminapf.ToString()) ? string.Empty : i.chminapf.ToString() );
                    dict.Add( "Riferimento chiamata", string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer );
                    dict.Add( "Riferimento telefono", string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef );
                    dict.Add( "Codice segnalazione", string.IsNullOrEmpty(i.chcodseg) ? string.Empty : i.chcodseg );
                    dict.Add( "Fermo impianto", string.IsNullOrEmpty(i.chstopi) ? string.Empty : i.chstopi );
                    dict.Add( "Data assegnazione chiamata", string.IsNullOrEmpty(i.chdtass.ToString()) ? string.Empty : i.chdtass.ToString() );
                    dict.Add( "Ora assegnazione chiamata", string.IsNullOrEmpty(i.chorass.ToString()) ? string.Empty : i.chorass.ToString() );
                    dict.Add( "Min assegnazione chiamata", string.IsNullOrEmpty(i.chminass.ToString()) ? string.Empty : i.chminass.ToString() );
                    dict.Add( "Data chiusura chiamata", string.IsNullOrEmpty(i.chdtchi.ToString()) ? string.Empty : i.chdtchi.ToString() );
                    dict.Add( "Ora chiusura chiamata", string.IsNullOrEmpty(i.chorachi.ToString()) ? string.Empty : i.chorachi.ToString() );
                    dict.Add( "Min chiusura chiamata", string.IsNullOrEmpty(i.chminchi.ToString()) ? string.Empty : i.chminchi.ToString() );
                    dict.Add( "Data inizio intervento", string.IsNullOrEmpty(i.chdtlin.ToString()) ? string.Empty : i.chdtlin.ToString() );
                    dict.Add( "Ora inizio intervento", string.IsNullOrEmpty(i.chorali.ToString()) ? string.Empty : i.chorali.ToString() );
                    dict.Add( "Min inizio intervento", string.IsNullOrEmpty(i.chminli.ToString()) ? string.Empty : i.chminli.ToString() );
                    dict.Add( "Data fine intervento", string.IsNullOrEmpty(i.chdtlfi.ToString()) ? string.Empty : i.chdtlfi.ToString() );
                    dict.Add( "Ora fine intervento", string.IsNullOrEmpty(i.choralf.ToString()) ? string.Empty : i.choralf.ToString() );
                    dict.Add( "Min fine intervento", string.IsNullOrEmpty(i.chminlf.ToString()) ? string.Empty : i.chminlf.ToString() );
                    dict.Add( "Numero 1 rapportino futuro", string.IsNullOrEmpty(i.chnrap1.ToString()) ? string.Empty : i.chnrap1.ToString() );
                    dict.Add( "Serie 1 rapportino futuro", string.IsNullOrEmpty(i.chsrap1) ? string.Empty : i.chsrap1 );
                    dict.Add( "Numero 2 rapportino futuro", string.IsNullOrEmpty(i.chnrap2.ToString()) ? string.Empty : i.chnrap2.ToString() );
                    dict.Add( "Modalità raccolta chiamata", string.IsNullOrEmpty(i.chmodrac) ? string.Empty : i.chmodrac );
                    dict.Add( "Numero chiamata per impianto per anno", string.IsNullOrEmpty(i.chprgann.ToString()) ? string.Empty : i.chprgann.ToString() );
                    dict.Add( "Importo manodopera", string.IsNullOrEmpty(i.chimpman.ToString()) ? string.Empty : i.chimpman.ToString() );
                    dict.Add( "Percentuale manodopera", string.IsNullOrEmpty(i.chperman.ToString()) ? string.Empty : i.chperman.ToString() );
                    dict.Add( "Stampa manodopera", string.IsNullOrEmpty(i.chflstim) ? string.Empty : i.chflstim );
                    dict.Add( "Chiusura da remoto", string.IsNullOrEmpty(i.chfleste) ? string.Empty : i.chfleste );
                    dict.Add( "Riferimento seriale importazione", string.IsNullOrEmpty(i.chserext) ? string.Empty : i.chserext );
                    dict.Add( "Descrizione impianto", string.IsNullOrEmpty(i.imdescri) ? string.Empty : i.imdescri );
                    dict.Add( "Tipo impianto", string.IsNullOrEmpty(i.imtipoim) ? string.Empty : i.imtipoim );
                    dict.Add( "Matricola impianto ", string.IsNullOrEmpty(i.immatric) ? string.Empty : i.immatric );
                    dict.Add( "Numero impianto ", string.IsNullOrEmpty(i.imnumimp) ? string.Empty : i.imnumimp );
                    dict.Add( "Ultimo amministratore ", string.IsNullOrEmpty(i.imultamm) ? string.Empty : i.imultamm );
                    dict.Add( "Desc Ultimo amministratore ", string.IsNullOrEmpty(i.imultdam) ? string.Empty : i.imultdam );
                    dict.Add( "Telefono Ult. Amministratore", string.IsNullOrEmpty(i.imulttam) ? string.Empty : i.imulttam );
                    dict.Add( "Ubicazione impianto", string.IsNullOrEmpty(i.imubicaz) ? string.Empty : i.imubicaz );
                    dict.Add( "Zona manutenzione", string.IsNullOrEmpty(i.imzonman) ? string.Empty : i.imzonman );
                    dict.Add( "Pubblico/privato", string.IsNullOrEmpty(i.imflpupr) ? string.Empty : i.imflpupr );
                    dict.Add( "Zona chiamate", string.IsNullOrEmpty(i.imzonchi) ? string.Empty : i.imzonchi );
                    dict.Add( "Zona supervisione", string.IsNullOrEmpty(i.imzonsup) ? string.Empty : i.imzonsup );
                    dict.Add( "Data inizio manutenzione", !i.imdainma.HasValue ? string.Empty : i.imdainma.ToString() );
                    dict.Add( "Data fine manutenzione", string.IsNullOrEmpty(i.imdafima.ToString()) ? string.Empty : i.imdafima.ToString() );
                    dict.Add( "Data costruzione", string.IsNullOrEmpty(i.imdatcos.ToString()) ? string.Empty : i.imdatcos.ToString() );
                    dict.Add( "Numero telesoccorso ", string.IsNullOrEmpty(i.imteleso) ? string.Empty : i.imteleso );
                    dict.Add( "Email cliente", string.IsNullOrEmpty(i.an_email) ? string.Empty : i.an_email );
                    dict.Add( "Ultimo cliente", string.IsNullOrEmpty(i.imultcli) ? string.Empty : i.imultcli );
                    dict.Add( "Codice cliente", string.IsNullOrEmpty(i.ancodice) ? string.Empty : i.ancodice );
                    dict.Add( "Tipo anagrafica", string.IsNullOrEmpty(i.antipcon) ? string.Empty : i.antipcon );
                    break;
                case "VELRIDOR":
                    // VELRIDOR uses the default address, plant line and reference block, and gets the
                    // same full labelled list as CALVEBEX.
                    dict.Add( "Esercizio", string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese );
                    dict.Add( "Tipo", string.IsNullOrEmpty(i.chtipo) ? string.Empty : i.chtipo );
                    dict.Add( "Numero chiamata", string.IsNullOrEmpty(i.chnumero.ToString()) ? string.Empty : i.chnumero.ToString() );
                    dict.Add( "Data chiamata", string.IsNullOrEmpty(i.chdata.ToString()) ? string.Empty : i.chdata.ToString() );
                    dict.Add( "Ora inserimento chiamata", string.IsNullOrEmpty(i.chora.ToString()) ? string.Empty : i.chora.ToString() );
                    dict.Add( "Min inserimento chiamata", string.IsNullOrEmpty(i.chmin.ToString()) ? string.Empty : i.chmin.ToString() );
                    dict.Add( "Operatore assegnazione", string.IsNullOrEmpty(i.chopass.ToString()) ? string.Empty : i.chopass.ToString() );
                    dict.Add( "Operatore chiusura", string.IsNullOrEmpty(i.chopchi.ToString()) ? string.Empty : i.chopchi.ToString() );
                    dict.Add( "Azienda impianto", string.IsNullOrEmpty(i.chaziimp) ? string.Empty : i.chaziimp );
                    dict.Add( "Ora appuntamento fine", string.IsNullOrEmpty(i.choraapf.ToString()) ? string.Empty : i.choraapf.ToString() );
                    dict.Add( "Min appuntamento fine", string.IsNullOrEmpty(i.chminapf.ToString()) ? string.Empty : i.chminapf.ToString() );
                    dict.Add( "Riferimento chiamata", string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer );
                    dict.Add( "Riferimento telefono", string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef );
                    dict.Add( "Codice segnalazione", string.IsNullOrEmpty(i.chcodseg) ? string.Empty : i.chcodseg );
                    dict.Add( "Fermo impianto", string.IsNullOrEmpty(i.chstopi) ? string.Empty : i.chstopi );
                    dict.Add( "Data assegnazione chiamata", string.IsNullOrEmpty(i.chdtass.ToString()) ? string.Empty : i.chdtass.ToString() );
                    dict.Add( "Ora assegnazione chiamata", string.IsNullOrEmpty(i.chorass.ToString()) ? string.Empty : i.chorass.ToString() );
                    dict.Add( "Min assegnazione chiamata", string.IsNullOrEmpty(i.chminass.ToString()) ? string.Empty : i.chminass.ToString() );
                    dict.Add( "Data chiusura chiamata", string.IsNullOrEmpty(i.chdtchi.ToString()) ? string.Empty : i.chdtchi.ToString() );
                    dict.Add( "Ora chiusura chiamata", string.IsNullOrEmpty(i.chorachi.ToString()) ? string.Empty : i.chorachi.ToString() );
                    dict.Add( "Min chiusura chiamata", string.IsNullOrEmpty(i.chminchi.ToString()) ? string.Empty : i.chminchi.ToString() );
                    dict.Add( "Data inizio intervento", string.IsNullOrEmpty(i.chdtlin.ToString()) ? string.Empty : i.chdtlin.ToString() );
                    dict.Add( "Ora inizio intervento", string.IsNullOrEmpty(i.chorali.ToString()) ? string.Empty : i.chorali.ToString() );
                    dict.Add( "Min inizio intervento", string.IsNullOrEmpty(i.chminli.ToString()) ? string.Empty : i.chminli.ToString() );
                    dict.Add( "Data fine intervento", string.IsNullOrEmpty(i.chdtlfi.ToString()) ? string.Empty : i.chdtlfi.ToString() );
                    dict.Add( "Ora fine intervento", string.IsNullOrEmpty(i.choralf.ToString()) ? string.Empty : i.choralf.ToString() );
                    dict.Add( "Min fine intervento", string.IsNullOrEmpty(i.chminlf.ToString()) ? string.Empty : i.chminlf.ToString() );
                    dict.Add( "Numero 1 rapportino futuro", string.IsNullOrEmpty(i.chnrap1.ToString()) ? string.Empty : i.chnrap1.ToString() );
                    dict.Add( "Serie 1 rapportino futuro", string.IsNullOrEmpty(i.chsrap1) ? string.Empty : i.chsrap1 );
                    dict.Add( "Numero 2 rapportino futuro", string.IsNullOrEmpty(i.chnrap2.ToString()) ? string.Empty : i.chnrap2.ToString() );
                    dict.Add( "Modalità raccolta chiamata", string.IsNullOrEmpty(i.chmodrac) ? string.Empty : i.chmodrac );
                    dict.Add( "Numero chiamata per impianto per anno", string.IsNullOrEmpty(i.chprgann.ToString()) ? string.Empty : i.chprgann.ToString() );
                    dict.Add( "Importo manodopera", string.IsNullOrEmpty(i.chimpman.ToString()) ? string.Empty : i.chimpman.ToString() );
                    dict.Add( "Percentuale manodopera", string.IsNullOrEmpty(i.chperman.ToString()) ? string.Empty : i.chperman.ToString() );
                    dict.Add( "Stampa manodopera", string.IsNullOrEmpty(i.chflstim) ? string.Empty : i.chflstim );
                    dict.Add( "Chiusura da remoto", string.IsNullOrEmpty(i.chfleste) ? string.Empty : i.chfleste );
                    dict.Add( "Riferimento seriale importazione", string.IsNullOrEmpty(i.chserext) ? string.Empty : i.chserext );
                    dict.Add( "Descrizione impianto", string.IsNullOrEmpty(i.imdescri) ? string.Empty : i.imdescri );
                    dict.Add( "Tipo impianto", string.IsNullOrEmpty(i.imtipoim) ? string.Empty : i.imtipoim );
                    dict.Add( "Matricola impianto ", string.IsNullOrEmpty(i.immatric) ? string.Empty : i.immatric );
                    dict.Add( "Numero impianto ", string.IsNullOrEmpty(i.imnumimp) ? string.Empty : i.imnumimp );
                    dict.Add( "Ultimo amministratore ", string.IsNullOrEmpty(i.imultamm) ? string.Empty : i.imultamm );
                    dict.Add( "Desc Ultimo amministratore ", string.IsNullOrEmpty(i.imultdam) ? string.Empty : i.imultdam );
                    dict.Add( "Telefono Ult. Amministratore", string.IsNullOrEmpty(i.imulttam) ? string.Empty : i.imulttam );
                    dict.Add( "Ubicazione impianto", string.IsNullOrEmpty(i.imubicaz) ? string.Empty : i.imubicaz );
                    dict.Add( "Zona manutenzione", string.IsNullOrEmpty(i.imzonman) ? string.Empty : i.imzonman );
                    dict.Add( "Pubblico/privato", string.IsNullOrEmpty(i.imflpupr) ? string.Empty : i.imflpupr );
                    dict.Add( "Zona chiamate", string.IsNullOrEmpty(i.imzonchi) ? string.Empty : i.imzonchi );
                    dict.Add( "Zona supervisione", string.IsNullOrEmpty(i.imzonsup) ? string.Empty : i.imzonsup );
                    dict.Add( "Data inizio manutenzione", !i.imdainma.HasValue ? string.Empty : i.imdainma.ToString() );
                    dict.Add( "Data fine manutenzione", string.IsNullOrEmpty(i.imdafima.ToString()) ? string.Empty : i.imdafima.ToString() );
                    dict.Add( "Data costruzione", string.IsNullOrEmpty(i.imdatcos.ToString()) ? string.Empty : i.imdatcos.ToString() );
                    dict.Add( "Numero telesoccorso ", string.IsNullOrEmpty(i.imteleso) ? string.Empty : i.imteleso );
                    dict.Add( "Email cliente", string.IsNullOrEmpty(i.an_email) ? string.Empty : i.an_email );
                    dict.Add( "Ultimo cliente", string.IsNullOrEmpty(i.imultcli) ? string.Empty : i.imultcli );
                    dict.Add( "Codice cliente", string.IsNullOrEmpty(i.ancodice) ? string.Empty : i.ancodice );
                    dict.Add( "Tipo anagrafica", string.IsNullOrEmpty(i.antipcon) ? string.Empty : i.antipcon );
                    break;
            }
            // The dictionary is assigned by reference, so c.altri is this same instance and is not
            // a copy.
            c.altri = dict;
            c.imazirif = i.imazirif;
            c.imrefref = i.imrefref;
            // The returned object keeps no reference to the builder. Its string fields hold
            // finished text, and altri holds the dictionary built above.
            return c;
        }
    }
}
