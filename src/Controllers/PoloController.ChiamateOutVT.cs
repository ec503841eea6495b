/*
 * Converts one Chiamate record into a new Chiamate_out object and returns it. Most fields are
 * copied over unchanged. Three fields are built as text instead: an HTML address line, a plant
 * list produced by formattaItemChiamateVT, and an HTML location line. The tenant string then picks
 * which labelled extra details go into the altri dictionary. The method assigns only to the new
 * object it creates, and its one StringBuilder is reused for each built field in turn.
 */
using Microsoft.AspNetCore.Mvc;
using DalnoVia.Models;
using System.Net;
using System.Text;
using Cronos;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Identity;
using System.Text.Json;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Crea un oggetto Chiamate_out
        /// Permette di preparare oggetti chiamata diversi in base al cliente, nel caso ce ne siano di diversi
        /// </summary>
        private Chiamate_out fillChiamateOutVT(Chiamate i, string tenant)
        {
            // A fresh Chiamate_out is created on every call, so the caller owns the result
            // outright. The parameter i must not be null, because the next line reads i.chcodazi
            // and would throw NullReferenceException before anything else happens.
            Chiamate_out chiOut = new Chiamate_out();
            // This first block copies the identity, state, appointment and note fields exactly as
            // they arrive. Nothing here is trimmed or HTML encoded, unlike the address text built
            // further down.
            chiOut.chcodazi = i.chcodazi;
            chiOut.chserial = i.chserial;
            chiOut.chstato = i.chstato;
            chiOut.chtchiam = i.chtchiam;
            chiOut.chdtapp = i.chdtapp;
            chiOut.choraaPI = i.choraaPI;
            chiOut.chminapi = i.chminapi;
            chiOut.chnote = i.chnote;
            chiOut.chcodimp = i.chcodimp;
            chiOut.csdescr = i.csdescr;

            // The customer description and the five address parts are copied raw here and also
            // used again below to build indirizzo_stampa. The output therefore carries both the
            // separate raw values and the combined HTML line.
            chiOut.antelefo = i.antelefo;
            chiOut.andescri = i.andescri;
            chiOut.imindiri1 = i.imindiri1;
            chiOut.imindiri2 = i.imindiri2;
            chiOut.imindiri3 = i.imindiri3;
            chiOut.imindiri4 = i.imindiri4;
            chiOut.imindiri5 = i.imindiri5;
            chiOut.imlocali = i.imlocali;
            chiOut.imrefref = i.imrefref;

            // One StringBuilder serves all three built fields. Each result is read with ToString
            // and the builder is cleared before the next one starts, so text from one field cannot
            // carry into the next.
            StringBuilder sb = new StringBuilder();
            // The bold label is appended unconditionally, so indirizzo_stampa always begins with
            // it. This holds even when the description and every address part are null or empty,
            // in which case the label is the whole value.
            sb.Append("<b>SPETT.LE :</b>");
            // The description line is written only when andescri has content. When it is null or
            // empty, the address parts follow the label directly with no line break in between.
            if (!String.IsNullOrEmpty(i.andescri))
            {
                // The description is trimmed, then HTML encoded, then followed by one space. For
                // example, "  Condominio A & B " becomes "Condominio A &amp; B ", so the ampersand
                // cannot be read as markup.
                sb.Append((string.IsNullOrEmpty(i.andescri) ? string.Empty : WebUtility.HtmlEncode(i.andescri.Trim()) + " "));
                // The break tag puts the address parts on a new line under the description. It is
                // appended only inside this branch, so it appears only when a description was
                // written.
                sb.Append("<br>");
            }

            // Each address part is skipped entirely when null or empty, so missing parts leave no
            // extra spaces. A part that is present is trimmed, encoded and followed by a single
            // space.
            sb.Append((string.IsNullOrEmpty(i.imindiri1) ? string.Empty : WebUtility.HtmlEncode(i.imindiri1.Trim()) + " "));
            sb.Append((string.IsNullOrEmpty(i.imindiri2) ? string.Empty : WebUtility.HtmlEncode(i.imindiri2.Trim()) + " "));
            // This part is tested only against null and written through ToString. Any non-null
            // value, even one that prints as empty text, still adds the separating space after it.
            sb.Append((i.imindiri3 == null ? string.Empty : i.imindiri3.ToString() + " "));
            sb.Append((string.IsNullOrEmpty(i.imindiri4) ? string.Empty : WebUtility.HtmlEncode(i.imindiri4.Trim()) + " "));
            // The last part gets no trailing space. If it is missing, the line ends with the space
            // left by the previous part. With description "Condominio A & B", imindiri1 "Via
            // Roma", imindiri2 "12" and the rest null, the result is "<b>SPETT.LE :</b>Condominio
            // A &amp; B <br>Via Roma 12 ".
            sb.Append((string.IsNullOrEmpty(i.imindiri5) ? string.Empty : WebUtility.HtmlEncode(i.imindiri5.Trim())));

            // The finished address line is stored before the builder is cleared, because the same
            // builder is about to be reused.
            chiOut.indirizzo_stampa = sb.ToString();
            sb.Clear();

            // The plant list is built by formattaItemChiamateVT from the whole input record, not
            // from the builder. The builder is already empty at this point.
            chiOut.impianto_list = formattaItemChiamateVT(i);
            sb.Clear();

            // The location line is added only when imubicaz has content. The value is HTML encoded
            // but not trimmed, so any leading or trailing spaces in the stored text are kept.
            if (!string.IsNullOrEmpty(i.imubicaz))
            {
                // AppendLine adds Environment.NewLine after the HTML. For example, imubicaz "Scala
                // B" gives "<b>Ubicazione: </b> Scala B" followed by a newline, which an HTML page
                // shows as plain whitespace.
                sb.AppendLine("<b>Ubicazione: </b> " + WebUtility.HtmlEncode(i.imubicaz));
            }
            // When there is no location, the builder is empty and riferimento_impianto becomes an
            // empty string rather than null.
            chiOut.riferimento_impianto = sb.ToString();
            sb.Clear();

            // The remaining plant, location and customer fields are copied unchanged. imubicaz is
            // also kept raw here, alongside the encoded copy inside riferimento_impianto.
            chiOut.imcodcap = i.imcodcap;
            chiOut.imcomune = i.imcomune;
            chiOut.improvin = i.improvin;
            chiOut.imcodnaz = i.imcodnaz;
            chiOut.immatric = i.immatric;
            chiOut.imnumimp = i.imnumimp;
            chiOut.imubicaz = i.imubicaz;
            chiOut.tcdescri = i.tcdescri;
            chiOut.tccodice = i.tccodice;
            // The ser_rapp_*, tipo_rapp_* pairs, ic, rif and ser_buono_chiu are passed through as
            // they are. This method neither reads nor checks them.
            chiOut.ser_rapp_ic = i.ser_rapp_ic;
            chiOut.tipo_rapp_ic = i.tipo_rapp_ic;
            chiOut.ic = i.ic;
            chiOut.ser_rapp_rif = i.ser_rapp_rif;
            chiOut.tipo_rapp_rif = i.tipo_rapp_rif;
            chiOut.rif = i.rif;
            chiOut.ser_rapp_chiu = i.ser_rapp_chiu;
            chiOut.tipo_rapp_chiu = i.tipo_rapp_chiu;
            chiOut.ser_buono_chiu = i.ser_buono_chiu;
            // The three err_* fields are copied from the input, so any error title, detail or
            // status code already on the record carries over to the output unchanged.
            chiOut.err_title = i.err_title;
            chiOut.err_detail = i.err_detail;
            chiOut.err_status_code = i.err_status_code;
            chiOut.ancodice = i.ancodice;
            chiOut.chiamata = i.chiamata;
            chiOut.spe_viaggio = i.spe_viaggio;
            // chnumero is copied as is here. For the four long tenants it also appears again as
            // text, under the label "Numero chiamata" in altri.
            chiOut.chnumero = i.chnumero;

            // The extra labelled details depend on the client company passed as tenant. The
            // dictionary keys are the labels shown to the technician, and the values are the text
            // to show.
            Dictionary<string, string> altri = new Dictionary<string, string>();
            // Matching is exact and case sensitive, so "lifta" matches no case. A null or unlisted
            // tenant also matches nothing, and since there is no default branch, altri stays an
            // empty dictionary rather than null.
            switch (tenant)
            {
                // Four entries are added. The labels keep their trailing space or colon exactly as
                // written, because the key string itself is the label shown. A null or empty
                // source becomes an empty string.
                case "LORMEDEX":
                    // Because of the IsNullOrEmpty test, every value in these four entries is a
                    // non-null string. An absent field shows as a blank value next to its label
                    // rather than being left out.
                    altri.Add("Esercizio ", (string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese));
                    altri.Add("REF ", (string.IsNullOrEmpty(i.imrefref) ? string.Empty : i.imrefref));
                    // The label here ends with a colon instead of a space. Any code that looks
                    // entries up by key must use the exact string "Riferimento:".
                    altri.Add("Riferimento:", (string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer));
                    altri.Add("Telefono rif.:", (string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef));
                    break;

                // This tenant receives the same four labels and sources as LORMEDEX. Each case
                // lists its entries separately, so a change to one label must be repeated in every
                // case that shows it.
                case "GITSR":
                    altri.Add("Esercizio ", (string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese));
                    altri.Add("REF ", (string.IsNullOrEmpty(i.imrefref) ? string.Empty : i.imrefref));
                    altri.Add("Riferimento:", (string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer));
                    altri.Add("Telefono rif.:", (string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef));
                    break;

                // This is a third copy of the same four-entry set. Editing LORMEDEX or GITSR
                // leaves this tenant unchanged.
                case "LIFTA":
                    altri.Add("Esercizio ", (string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese));
                    altri.Add("REF ", (string.IsNullOrEmpty(i.imrefref) ? string.Empty : i.imrefref));
                    altri.Add("Riferimento:", (string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer));
                    altri.Add("Telefono rif.:", (string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef));
                    break;

                // This tenant gets the long list of call, intervention, plant and customer
                // details.
                case "CALVEBEX":
                    // This case adds 57 entries. Keys must stay unique within the case, because
                    // Dictionary.Add throws ArgumentException on a duplicate key. A second "Tipo"
                    // would make the method throw for this tenant. "Tipo impianto", or the same
                    // text with a trailing space, counts as a different key and is allowed.
                    altri.Add("Esercizio", (string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese));
                    altri.Add("Tipo", (string.IsNullOrEmpty(i.chtipo) ? string.Empty : i.chtipo));
                    // For non-string fields, the IsNullOrEmpty test runs on the ToString text, not
                    // on the field itself. A numeric zero therefore gives "0", not an empty value.
                    // A nullable value with nothing in it prints as empty text and so becomes "".
                    altri.Add("Numero chiamata", (string.IsNullOrEmpty(i.chnumero.ToString()) ? string.Empty : i.chnumero.ToString()));
                    // If this field is a DateTime, ToString uses the current culture's default
                    // format, including the time part. A date with no time therefore still shows
                    // 00:00:00.
                    altri.Add("Data chiamata", (string.IsNullOrEmpty(i.chdata.ToString()) ? string.Empty : i.chdata.ToString()));
                    // Hour and minute go into separate entries and are never combined. For integer
                    // fields, chora 9 and chmin 5 give "9" and "5", not "09:05".
                    altri.Add("Ora inserimento chiamata", (string.IsNullOrEmpty(i.chora.ToString()) ? string.Empty : i.chora.ToString()));
                    altri.Add("Min inserimento chiamata", (string.IsNullOrEmpty(i.chmin.ToString()) ? string.Empty : i.chmin.ToString()));
                    altri.Add("Operatore assegnazione", (string.IsNullOrEmpty(i.chopass.ToString()) ? string.Empty : i.chopass.ToString()));
                    altri.Add("Operatore chiusura", (string.IsNullOrEmpty(i.chopchi.ToString()) ? string.Empty : i.chopchi.ToString()));
                    // String fields in this list are copied as stored, without Trim. Stray spaces
                    // in the source therefore appear in the displayed value.
                    altri.Add("Azienda impianto", (string.IsNullOrEmpty(i.chaziimp) ? string.Empty : i.chaziimp));
                    altri.Add("Ora appuntamento fine", (string.IsNullOrEmpty(i.choraapf.ToString()) ? string.Empty : i.choraapf.ToString()));
                    altri.Add("Min appuntamento fine", (string.IsNullOrEmpty(i.chminapf.ToString()) ? string.Empty : i.chminapf.ToString()));
                    altri.Add("Riferimento chiamata", (string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer));
                    altri.Add("Riferimento telefono", (string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef));
                    altri.Add("Codice segnalazione", (string.IsNullOrEmpty(i.chcodseg) ? string.Empty : i.chcodseg));
                    altri.Add("Fermo impianto", (string.IsNullOrEmpty(i.chstopi) ? string.Empty : i.chstopi));
                    // Assignment date, hour and minute come from three separate fields. Each one
                    // is converted and tested on its own, so one can be blank while the others
                    // have values.
                    altri.Add("Data assegnazione chiamata", (string.IsNullOrEmpty(i.chdtass.ToString()) ? string.Empty : i.chdtass.ToString()));
                    altri.Add("Ora assegnazione chiamata", (string.IsNullOrEmpty(i.chorass.ToString()) ? string.Empty : i.chorass.ToString()));
                    altri.Add("Min assegnazione chiamata", (string.IsNullOrEmpty(i.chminass.ToString()) ? string.Empty : i.chminass.ToString()));
                    altri.Add("Data chiusura chiamata", (string.IsNullOrEmpty(i.chdtchi.ToString()) ? string.Empty : i.chdtchi.ToString()));
                    altri.Add("Ora chiusura chiamata", (string.IsNullOrEmpty(i.chorachi.ToString()) ? string.Empty : i.chorachi.ToString()));
                    altri.Add("Min chiusura chiamata", (string.IsNullOrEmpty(i.chminchi.ToString()) ? string.Empty : i.chminchi.ToString()));
                    altri.Add("Data inizio intervento", (string.IsNullOrEmpty(i.chdtlin.ToString()) ? string.Empty : i.chdtlin.ToString()));
                    altri.Add("Ora inizio intervento", (string.IsNullOrEmpty(i.chorali.ToString()) ? string.Empty : i.chorali.ToString()));
                    altri.Add("Min inizio intervento", (string.IsNullOrEmpty(i.chminli.ToString()) ? string.Empty : i.chminli.ToString()));
                    altri.Add("Data fine intervento", (string.IsNullOrEmpty(i.chdtlfi.ToString()) ? string.Empty : i.chdtlfi.ToString()));
                    altri.Add("Ora fine intervento", (string.IsNullOrEmpty(i.choralf.ToString()) ? string.Empty : i.choralf.ToString()));
                    altri.Add("Min fine intervento", (string.IsNullOrEmpty(i.chminlf.ToString()) ? string.Empty : i.chminlf.ToString()));
                    // The two numbered entries use the ToString pattern, while the series entry
                    // between them is a string tested directly. A zero number therefore shows "0",
                    // while a missing series shows blank.
                    altri.Add("Numero 1 rapportino futuro", (string.IsNullOrEmpty(i.chnrap1.ToString()) ? string.Empty : i.chnrap1.ToString()));
                    altri.Add("Serie 1 rapportino futuro", (string.IsNullOrEmpty(i.chsrap1) ? string.Empty : i.chsrap1));
                    altri.Add("Numero 2 rapportino futuro", (string.IsNullOrEmpty(i.chnrap2.ToString()) ? string.Empty : i.chnrap2.ToString()));
                    altri.Add("Modalità raccolta chiamata", (string.IsNullOrEmpty(i.chmodrac) ? string.Empty : i.chmodrac));
                    altri.Add("Numero chiamata per impianto per anno", (string.IsNullOrEmpty(i.chprgann.ToString()) ? string.Empty : i.chprgann.ToString()));
                    // If the amount and percentage are decimal or floating values, ToString uses
                    // the current culture's decimal separator. Under an Italian culture, for
                    // example, 12.5 becomes "12,5".
                    altri.Add("Importo manodopera", (string.IsNullOrEmpty(i.chimpman.ToString()) ? string.Empty : i.chimpman.ToString()));
                    altri.Add("Percentuale manodopera", (string.IsNullOrEmpty(i.chperman.ToString()) ? string.Empty : i.chperman.ToString()));
                    altri.Add("Stampa manodopera", (string.IsNullOrEmpty(i.chflstim) ? string.Empty : i.chflstim));
                    altri.Add("Chiusura da remoto", (string.IsNullOrEmpty(i.chfleste) ? string.Empty : i.chfleste));
                    altri.Add("Riferimento seriale importazione", (string.IsNullOrEmpty(i.chserext) ? string.Empty : i.chserext));
                    // From here on, the entries come from the plant (im*) fields.
                    altri.Add("Descrizione impianto", (string.IsNullOrEmpty(i.imdescri) ? string.Empty : i.imdescri));
                    altri.Add("Tipo impianto", (string.IsNullOrEmpty(i.imtipoim) ? string.Empty : i.imtipoim));
                    // The trailing space in this label is part of the key. A lookup for "Matricola
                    // impianto" without the space will not find it.
                    altri.Add("Matricola impianto ", (string.IsNullOrEmpty(i.immatric) ? string.Empty : i.immatric));
                    altri.Add("Numero impianto ", (string.IsNullOrEmpty(i.imnumimp) ? string.Empty : i.imnumimp));
                    altri.Add("Ultimo amministratore ", (string.IsNullOrEmpty(i.imultamm) ? string.Empty : i.imultamm));
                    altri.Add("Desc Ultimo amministratore ", (string.IsNullOrEmpty(i.imultdam) ? string.Empty : i.imultdam));
                    altri.Add("Telefono Ult. Amministratore", (string.IsNullOrEmpty(i.imulttam) ? string.Empty : i.imulttam));
                    altri.Add("Ubicazione impianto", (string.IsNullOrEmpty(i.imubicaz) ? string.Empty : i.imubicaz));
                    altri.Add("Zona manutenzione", (string.IsNullOrEmpty(i.imzonman) ? string.Empty : i.imzonman));
                    altri.Add("Pubblico/privato", (string.IsNullOrEmpty(i.imflpupr) ? string.Empty : i.imflpupr));
                    altri.Add("Zona chiamate", (string.IsNullOrEmpty(i.imzonchi) ? string.Empty : i.imzonchi));
                    altri.Add("Zona supervisione", (string.IsNullOrEmpty(i.imzonsup) ? string.Empty : i.imzonsup));
                    // This entry tests the field against null directly instead of testing its
                    // ToString text. For a nullable with no value, both approaches give an empty
                    // string.
                    altri.Add("Data inizio manutenzione", (i.imdainma == null ? string.Empty : i.imdainma.ToString()));
                    altri.Add("Data fine manutenzione", (string.IsNullOrEmpty(i.imdafima.ToString()) ? string.Empty : i.imdafima.ToString()));
                    altri.Add("Data costruzione", (string.IsNullOrEmpty(i.imdatcos.ToString()) ? string.Empty : i.imdatcos.ToString()));
                    altri.Add("Numero telesoccorso ", (string.IsNullOrEmpty(i.imteleso) ? string.Empty : i.imteleso));
                    // From here on, the entries come from the customer record. ancodice was
                    // already copied raw earlier, so it appears in both places.
                    altri.Add("Email cliente", (string.IsNullOrEmpty(i.an_email) ? string.Empty : i.an_email));
                    altri.Add("Ultimo cliente", (string.IsNullOrEmpty(i.imultcli) ? string.Empty : i.imultcli));
                    altri.Add("Codice cliente", (string.IsNullOrEmpty(i.ancodice) ? string.Empty : i.ancodice));
                    altri.Add("Tipo anagrafica", (string.IsNullOrEmpty(i.antipcon) ? string.Empty : i.antipcon));
                    break;

                // This tenant gets the same 57 labels and sources as CALVEBEX, listed again in
                // full. Adding or renaming a label for one of the long tenants does not affect the
                // others.
                case "LABSE":
                    altri.Add("Esercizio", (string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese));
                    altri.Add("Tipo", (string.IsNullOrEmpty(i.chtipo) ? string.Empty : i.chtipo));
                    altri.Add("Numero chiamata", (string.IsNullOrEmpty(i.chnumero.ToString()) ? string.Empty : i.chnumero.ToString()));
                    altri.Add("Data chiamata", (string.IsNullOrEmpty(i.chdata.ToString()) ? string.Empty : i.chdata.ToString()));
                    altri.Add("Ora inserimento chiamata", (string.IsNullOrEmpty(i.chora.ToString()) ? string.Empty : i.chora.ToString()));
                    altri.Add("Min inserimento chiamata", (string.IsNullOrEmpty(i.chmin.ToString()) ? string.Empty : i.chmin.ToString()));
                    altri.Add("Operatore assegnazione", (string.IsNullOrEmpty(i.chopass.ToString()) ? string.Empty : i.chopass.ToString()));
                    altri.Add("Operatore chiusura", (string.IsNullOrEmpty(i.chopchi.ToString()) ? string.Empty : i.chopchi.ToString()));
                    altri.Add("Azienda impianto", (string.IsNullOrEmpty(i.chaziimp) ? string.Empty : i.chaziimp));
                    altri.Add("Ora appuntamento fine", (string.IsNullOrEmpty(i.choraapf.ToString()) ? string.Empty : i.choraapf.ToString()));
                    altri.Add("Min appuntamento fine", (string.IsNullOrEmpty(i.chminapf.ToString()) ? string.Empty : i.chminapf.ToString()));
                    altri.Add("Riferimento chiamata", (string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer));
                    altri.Add("Riferimento telefono", (string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef));
                    altri.Add("Codice segnalazione", (string.IsNullOrEmpty(i.chcodseg) ? string.Empty : i.chcodseg));
                    altri.Add("Fermo impianto", (string.IsNullOrEmpty(i.chstopi) ? string.Empty : i.chstopi));
                    altri.Add("Data assegnazione chiamata", (string.IsNullOrEmpty(i.chdtass.ToString()) ? string.Empty : i.chdtass.ToString()));
                    altri.Add("Ora assegnazione chiamata", (string.IsNullOrEmpty(i.chorass.ToString()) ? string.Empty : i.chorass.ToString()));
                    altri.Add("Min assegnazione chiamata", (string.IsNullOrEmpty(i.chminass.ToString()) ? string.Empty : i.chminass.ToString()));
                    // Every label is added whether or not the call has been closed. If these
                    // fields hold no value, the closing entries are present with blank text rather
                    // than missing.
                    altri.Add("Data chiusura chiamata", (string.IsNullOrEmpty(i.chdtchi.ToString()) ? string.Empty : i.chdtchi.ToString()));
                    altri.Add("Ora chiusura chiamata", (string.IsNullOrEmpty(i.chorachi.ToString()) ? string.Empty : i.chorachi.ToString()));
                    altri.Add("Min chiusura chiamata", (string.IsNullOrEmpty(i.chminchi.ToString()) ? string.Empty : i.chminchi.ToString()));
                    altri.Add("Data inizio intervento", (string.IsNullOrEmpty(i.chdtlin.ToString()) ? string.Empty : i.chdtlin.ToString()));
                    altri.Add("Ora inizio intervento", (string.IsNullOrEmpty(i.chorali.ToString()) ? string.Empty : i.chorali.ToString()));
                    altri.Add("Min inizio intervento", (string.IsNullOrEmpty(i.chminli.ToString()) ? string.Empty : i.chminli.ToString()));
                    altri.Add("Data fine intervento", (string.IsNullOrEmpty(i.chdtlfi.ToString()) ? string.Empty : i.chdtlfi.ToString()));
                    altri.Add("Ora fine intervento", (string.IsNullOrEmpty(i.choralf.ToString()) ? string.Empty : i.choralf.ToString()));
                    altri.Add("Min fine intervento", (string.IsNullOrEmpty(i.chminlf.ToString()) ? string.Empty : i.chminlf.ToString()));
                    altri.Add("Numero 1 rapportino futuro", (string.IsNullOrEmpty(i.chnrap1.ToString()) ? string.Empty : i.chnrap1.ToString()));
                    altri.Add("Serie 1 rapportino futuro", (string.IsNullOrEmpty(i.chsrap1) ? string.Empty : i.chsrap1));
                    altri.Add("Numero 2 rapportino futuro", (string.IsNullOrEmpty(i.chnrap2.ToString()) ? string.Empty : i.chnrap2.ToString()));
                    altri.Add("Modalità raccolta chiamata", (string.IsNullOrEmpty(i.chmodrac) ? string.Empty : i.chmodrac));
                    altri.Add("Numero chiamata per impianto per anno", (string.IsNullOrEmpty(i.chprgann.ToString()) ? string.Empty : i.chprgann.ToString()));
                    altri.Add("Importo manodopera", (string.IsNullOrEmpty(i.chimpman.ToString()) ? string.Empty : i.chimpman.ToString()));
                    altri.Add("Percentuale manodopera", (string.IsNullOrEmpty(i.chperman.ToString()) ? string.Empty : i.chperman.ToString()));
                    altri.Add("Stampa manodopera", (string.IsNullOrEmpty(i.chflstim) ? string.Empty : i.chflstim));
                    altri.Add("Chiusura da remoto", (string.IsNullOrEmpty(i.chfleste) ? string.Empty : i.chfleste));
                    altri.Add("Riferimento seriale importazione", (string.IsNullOrEmpty(i.chserext) ? string.Empty : i.chserext));
                    altri.Add("Descrizione impianto", (string.IsNullOrEmpty(i.imdescri) ? string.Empty : i.imdescri));
                    altri.Add("Tipo impianto", (string.IsNullOrEmpty(i.imtipoim) ? string.Empty : i.imtipoim));
                    altri.Add("Matricola impianto ", (string.IsNullOrEmpty(i.immatric) ? string.Empty : i.immatric));
                    altri.Add("Numero impianto ", (string.IsNullOrEmpty(i.imnumimp) ? string.Empty : i.imnumimp));
                    altri.Add("Ultimo amministratore ", (string.IsNullOrEmpty(i.imultamm) ? string.Empty : i.imultamm));
                    altri.Add("Desc Ultimo amministratore ", (string.IsNullOrEmpty(i.imultdam) ? string.Empty : i.imultdam));
                    altri.Add("Telefono Ult. Amministratore", (string.IsNullOrEmpty(i.imulttam) ? string.Empty : i.imulttam));
                    altri.Add("Ubicazione impianto", (string.IsNullOrEmpty(i.imubicaz) ? string.Empty : i.imubicaz));
                    altri.Add("Zona manutenzione", (string.IsNullOrEmpty(i.imzonman) ? string.Empty : i.imzonman));
                    altri.Add("Pubblico/privato", (string.IsNullOrEmpty(i.imflpupr) ? string.Empty : i.imflpupr));
                    altri.Add("Zona chiamate", (string.IsNullOrEmpty(i.imzonchi) ? string.Empty : i.imzonchi));
                    altri.Add("Zona supervisione", (string.IsNullOrEmpty(i.imzonsup) ? string.Empty : i.imzonsup));
                    // This is the same direct null test used for the other long tenants. A missing
                    // start date yields an empty string under the "Data inizio manutenzione"
                    // label.
                    altri.Add("Data inizio manutenzione", (i.imdainma == null ? string.Empty : i.imdainma.ToString()));
                    altri.Add("Data fine manutenzione", (string.IsNullOrEmpty(i.imdafima.ToString()) ? string.Empty : i.imdafima.ToString()));
                    altri.Add("Data costruzione", (string.IsNullOrEmpty(i.imdatcos.ToString()) ? string.Empty : i.imdatcos.ToString()));
                    altri.Add("Numero telesoccorso ", (string.IsNullOrEmpty(i.imteleso) ? string.Empty : i.imteleso));
                    altri.Add("Email cliente", (string.IsNullOrEmpty(i.an_email) ? string.Empty : i.an_email));
                    altri.Add("Ultimo cliente", (string.IsNullOrEmpty(i.imultcli) ? string.Empty : i.imultcli));
                    altri.Add("Codice cliente", (string.IsNullOrEmpty(i.ancodice) ? string.Empty : i.ancodice));
                    altri.Add("Tipo anagrafica", (string.IsNullOrEmpty(i.antipcon) ? string.Empty : i.antipcon));
                    break;

                // This is a further full copy of the 57-entry list. The keys here must stay unique
                // just as in the other cases, or Add will throw when this tenant is processed.
                case "DISCO":
                    altri.Add("Esercizio", (string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese));
                    altri.Add("Tipo", (string.IsNullOrEmpty(i.chtipo) ? string.Empty : i.chtipo));
                    altri.Add("Numero chiamata", (string.IsNullOrEmpty(i.chnumero.ToString()) ? string.Empty : i.chnumero.ToString()));
                    altri.Add("Data chiamata", (string.IsNullOrEmpty(i.chdata.ToString()) ? string.Empty : i.chdata.ToString()));
                    altri.Add("Ora inserimento chiamata", (string.IsNullOrEmpty(i.chora.ToString()) ? string.Empty : i.chora.ToString()));
                    altri.Add("Min inserimento chiamata", (string.IsNullOrEmpty(i.chmin.ToString()) ? string.Empty : i.chmin.ToString()));
                    altri.Add("Operatore assegnazione", (string.IsNullOrEmpty(i.chopass.ToString()) ? string.Empty : i.chopass.ToString()));
                    altri.Add("Operatore chiusura", (string.IsNullOrEmpty(i.chopchi.ToString()) ? string.Empty : i.chopchi.ToString()));
                    altri.Add("Azienda impianto", (string.IsNullOrEmpty(i.chaziimp) ? string.Empty : i.chaziimp));
                    altri.Add("Ora appuntamento fine", (string.IsNullOrEmpty(i.choraapf.ToString()) ? string.Empty : i.choraapf.ToString()));
                    altri.Add("Min appuntamento fine", (string.IsNullOrEmpty(i.chminapf.ToString()) ? string.Empty : i.chminapf.ToString()));
                    altri.Add("Riferimento chiamata", (string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer));
                    altri.Add("Riferimento telefono", (string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef));
                    altri.Add("Codice segnalazione", (string.IsNullOrEmpty(i.chcodseg) ? string.Empty : i.chcodseg));
                    altri.Add("Fermo impianto", (string.IsNullOrEmpty(i.chstopi) ? string.Empty : i.chstopi));
                    altri.Add("Data assegnazione chiamata", (string.IsNullOrEmpty(i.chdtass.ToString()) ? string.Empty : i.chdtass.ToString()));
                    altri.Add("Ora assegnazione chiamata", (string.IsNullOrEmpty(i.chorass.ToString()) ? string.Empty : i.chorass.ToString()));
                    altri.Add("Min assegnazione chiamata", (string.IsNullOrEmpty(i.chminass.ToString()) ? string.Empty : i.chminass.ToString()));
                    altri.Add("Data chiusura chiamata", (string.IsNullOrEmpty(i.chdtchi.ToString()) ? string.Empty : i.chdtchi.ToString()));
                    altri.Add("Ora chiusura chiamata", (string.IsNullOrEmpty(i.chorachi.ToString()) ? string.Empty : i.chorachi.ToString()));
                    altri.Add("Min chiusura chiamata", (string.IsNullOrEmpty(i.chminchi.ToString()) ? string.Empty : i.chminchi.ToString()));
                    altri.Add("Data inizio intervento", (string.IsNullOrEmpty(i.chdtlin.ToString()) ? string.Empty : i.chdtlin.ToString()));
                    altri.Add("Ora inizio intervento", (string.IsNullOrEmpty(i.chorali.ToString()) ? string.Empty : i.chorali.ToString()));
                    altri.Add("Min inizio intervento", (string.IsNullOrEmpty(i.chminli.ToString()) ? string.Empty : i.chminli.ToString()));
                    altri.Add("Data fine intervento", (string.IsNullOrEmpty(i.chdtlfi.ToString()) ? string.Empty : i.chdtlfi.ToString()));
                    altri.Add("Ora fine intervento", (string.IsNullOrEmpty(i.choralf.ToString()) ? string.Empty : i.choralf.ToString()));
                    altri.Add("Min fine intervento", (string.IsNullOrEmpty(i.chminlf.ToString()) ? string.Empty : i.chminlf.ToString()));
                    altri.Add("Numero 1 rapportino futuro", (string.IsNullOrEmpty(i.chnrap1.ToString()) ? string.Empty : i.chnrap1.ToString()));
                    altri.Add("Serie 1 rapportino futuro", (string.IsNullOrEmpty(i.chsrap1) ? string.Empty : i.chsrap1));
                    altri.Add("Numero 2 rapportino futuro", (string.IsNullOrEmpty(i.chnrap2.ToString()) ? string.Empty : i.chnrap2.ToString()));
                    altri.Add("Modalità raccolta chiamata", (string.IsNullOrEmpty(i.chmodrac) ? string.Empty : i.chmodrac));
                    altri.Add("Numero chiamata per impianto per anno", (string.IsNullOrEmpty(i.chprgann.ToString()) ? string.Empty : i.chprgann.ToString()));
                    altri.Add("Importo manodopera", (string.IsNullOrEmpty(i.chimpman.ToString()) ? string.Empty : i.chimpman.ToString()));
                    altri.Add("Percentuale manodopera", (string.IsNullOrEmpty(i.chperman.ToString()) ? string.Empty : i.chperman.ToString()));
                    altri.Add("Stampa manodopera", (string.IsNullOrEmpty(i.chflstim) ? string.Empty : i.chflstim));
                    altri.Add("Chiusura da remoto", (string.IsNullOrEmpty(i.chfleste) ? string.Empty : i.chfleste));
                    // The import serial reference is a string copied as stored. A null value
                    // becomes "".
                    altri.Add("Riferimento seriale importazione", (string.IsNullOrEmpty(i.chserext) ? string.Empty : i.chserext));
                    altri.Add("Descrizione impianto", (string.IsNullOrEmpty(i.imdescri) ? string.Empty : i.imdescri));
                    altri.Add("Tipo impianto", (string.IsNullOrEmpty(i.imtipoim) ? string.Empty : i.imtipoim));
                    altri.Add("Matricola impianto ", (string.IsNullOrEmpty(i.immatric) ? string.Empty : i.immatric));
                    altri.Add("Numero impianto ", (string.IsNullOrEmpty(i.imnumimp) ? string.Empty : i.imnumimp));
                    altri.Add("Ultimo amministratore ", (string.IsNullOrEmpty(i.imultamm) ? string.Empty : i.imultamm));
                    altri.Add("Desc Ultimo amministratore ", (string.IsNullOrEmpty(i.imultdam) ? string.Empty : i.imultdam));
                    altri.Add("Telefono Ult. Amministratore", (string.IsNullOrEmpty(i.imulttam) ? string.Empty : i.imulttam));
                    altri.Add("Ubicazione impianto", (string.IsNullOrEmpty(i.imubicaz) ? string.Empty : i.imubicaz));
                    altri.Add("Zona manutenzione", (string.IsNullOrEmpty(i.imzonman) ? string.Empty : i.imzonman));
                    altri.Add("Pubblico/privato", (string.IsNullOrEmpty(i.imflpupr) ? string.Empty : i.imflpupr));
                    altri.Add("Zona chiamate", (string.IsNullOrEmpty(i.imzonchi) ? string.Empty : i.imzonchi));
                    altri.Add("Zona supervisione", (string.IsNullOrEmpty(i.imzonsup) ? string.Empty : i.imzonsup));
                    altri.Add("Data inizio manutenzione", (i.imdainma == null ? string.Empty : i.imdainma.ToString()));
                    altri.Add("Data fine manutenzione", (string.IsNullOrEmpty(i.imdafima.ToString()) ? string.Empty : i.imdafima.ToString()));
                    altri.Add("Data costruzione", (string.IsNullOrEmpty(i.imdatcos.ToString()) ? string.Empty : i.imdatcos.ToString()));
                    altri.Add("Numero telesoccorso ", (string.IsNullOrEmpty(i.imteleso) ? string.Empty : i.imteleso));
                    altri.Add("Email cliente", (string.IsNullOrEmpty(i.an_email) ? string.Empty : i.an_email));
                    altri.Add("Ultimo cliente", (string.IsNullOrEmpty(i.imultcli) ? string.Empty : i.imultcli));
                    altri.Add("Codice cliente", (string.IsNullOrEmpty(i.ancodice) ? string.Empty : i.ancodice));
                    altri.Add("Tipo anagrafica", (string.IsNullOrEmpty(i.antipcon) ? string.Empty : i.antipcon));
                    break;

                // This is the last of the four long-list tenants, with the same labels and sources
                // as the previous three.
                case "VELRIDOR":
                    altri.Add("Esercizio", (string.IsNullOrEmpty(i.chcodese) ? string.Empty : i.chcodese));
                    altri.Add("Tipo", (string.IsNullOrEmpty(i.chtipo) ? string.Empty : i.chtipo));
                    altri.Add("Numero chiamata", (string.IsNullOrEmpty(i.chnumero.ToString()) ? string.Empty : i.chnumero.ToString()));
                    altri.Add("Data chiamata", (string.IsNullOrEmpty(i.chdata.ToString()) ? string.Empty : i.chdata.ToString()));
                    altri.Add("Ora inserimento chiamata", (string.IsNullOrEmpty(i.chora.ToString()) ? string.Empty : i.chora.ToString()));
                    altri.Add("Min inserimento chiamata", (string.IsNullOrEmpty(i.chmin.ToString()) ? string.Empty : i.chmin.ToString()));
                    altri.Add("Operatore assegnazione", (string.IsNullOrEmpty(i.chopass.ToString()) ? string.Empty : i.chopass.ToString()));
                    altri.Add("Operatore chiusura", (string.IsNullOrEmpty(i.chopchi.ToString()) ? string.Empty : i.chopchi.ToString()));
                    altri.Add("Azienda impianto", (string.IsNullOrEmpty(i.chaziimp) ? string.Empty : i.chaziimp));
                    altri.Add("Ora appuntamento fine", (string.IsNullOrEmpty(i.choraapf.ToString()) ? string.Empty : i.choraapf.ToString()));
                    altri.Add("Min appuntamento fine", (string.IsNullOrEmpty(i.chminapf.ToString()) ? string.Empty : i.chminapf.ToString()));
                    altri.Add("Riferimento chiamata", (string.IsNullOrEmpty(i.chrifer) ? string.Empty : i.chrifer));
                    altri.Add("Riferimento telefono", (string.IsNullOrEmpty(i.chtelef) ? string.Empty : i.chtelef));
                    altri.Add("Codice segnalazione", (string.IsNullOrEmpty(i.chcodseg) ? string.Empty : i.chcodseg));
                    altri.Add("Fermo impianto", (string.IsNullOrEmpty(i.chstopi) ? string.Empty : i.chstopi));
                    // The assignment triple is converted in the same way as in the other long
                    // cases, with each part formatted independently through ToString.
                    altri.Add("Data assegnazione chiamata", (string.IsNullOrEmpty(i.chdtass.ToString()) ? string.Empty : i.chdtass.ToString()));
                    altri.Add("Ora assegnazione chiamata", (string.IsNullOrEmpty(i.chorass.ToString()) ? string.Empty : i.chorass.ToString()));
                    altri.Add("Min assegnazione chiamata", (string.IsNullOrEmpty(i.chminass.ToString()) ? string.Empty : i.chminass.ToString()));
                    altri.Add("Data chiusura chiamata", (string.IsNullOrEmpty(i.chdtchi.ToString()) ? string.Empty : i.chdtchi.ToString()));
                    altri.Add("Ora chiusura chiamata", (string.IsNullOrEmpty(i.chorachi.ToString()) ? string.Empty : i.chorachi.ToString()));
                    altri.Add("Min chiusura chiamata", (string.IsNullOrEmpty(i.chminchi.ToString()) ? string.Empty : i.chminchi.ToString()));
                    altri.Add("Data inizio intervento", (string.IsNullOrEmpty(i.chdtlin.ToString()) ? string.Empty : i.chdtlin.ToString()));
                    altri.Add("Ora inizio intervento", (string.IsNullOrEmpty(i.chorali.ToString()) ? string.Empty : i.chorali.ToString()));
                    altri.Add("Min inizio intervento", (string.IsNullOrEmpty(i.chminli.ToString()) ? string.Empty : i.chminli.ToString()));
                    altri.Add("Data fine intervento", (string.IsNullOrEmpty(i.chdtlfi.ToString()) ? string.Empty : i.chdtlfi.ToString()));
                    altri.Add("Ora fine intervento", (string.IsNullOrEmpty(i.choralf.ToString()) ? string.Empty : i.choralf.ToString()));
                    altri.Add("Min fine intervento", (string.IsNullOrEmpty(i.chminlf.ToString()) ? string.Empty : i.chminlf.ToString()));
                    altri.Add("Numero 1 rapportino futuro", (string.IsNullOrEmpty(i.chnrap1.ToString()) ? string.Empty : i.chnrap1.ToString()));
                    altri.Add("Serie 1 rapportino futuro", (string.IsNullOrEmpty(i.chsrap1) ? string.Empty : i.chsrap1));
                    altri.Add("Numero 2 rapportino futuro", (string.IsNullOrEmpty(i.chnrap2.ToString()) ? string.Empty : i.chnrap2.ToString()));
                    altri.Add("Modalità raccolta chiamata", (string.IsNullOrEmpty(i.chmodrac) ? string.Empty : i.chmodrac));
                    altri.Add("Numero chiamata per impianto per anno", (string.IsNullOrEmpty(i.chprgann.ToString()) ? string.Empty : i.chprgann.ToString()));
                    altri.Add("Importo manodopera", (string.IsNullOrEmpty(i.chimpman.ToString()) ? string.Empty : i.chimpman.ToString()));
                    altri.Add("Percentuale manodopera", (string.IsNullOrEmpty(i.chperman.ToString()) ? string.Empty : i.chperman.ToString()));
                    altri.Add("Stampa manodopera", (string.IsNullOrEmpty(i.chflstim) ? string.Empty : i.chflstim));
                    altri.Add("Chiusura da remoto", (string.IsNullOrEmpty(i.chfleste) ? string.Empty : i.chfleste));
                    altri.Add("Riferimento seriale importazione", (string.IsNullOrEmpty(i.chserext) ? string.Empty : i.chserext));
                    altri.Add("Descrizione impianto", (string.IsNullOrEmpty(i.imdescri) ? string.Empty : i.imdescri));
                    altri.Add("Tipo impianto", (string.IsNullOrEmpty(i.imtipoim) ? string.Empty : i.imtipoim));
                    altri.Add("Matricola impianto ", (string.IsNullOrEmpty(i.immatric) ? string.Empty : i.immatric));
                    altri.Add("Numero impianto ", (string.IsNullOrEmpty(i.imnumimp) ? string.Empty : i.imnumimp));
                    altri.Add("Ultimo amministratore ", (string.IsNullOrEmpty(i.imultamm) ? string.Empty : i.imultamm));
                    altri.Add("Desc Ultimo amministratore ", (string.IsNullOrEmpty(i.imultdam) ? string.Empty : i.imultdam));
                    altri.Add("Telefono Ult. Amministratore", (string.IsNullOrEmpty(i.imulttam) ? string.Empty : i.imulttam));
                    altri.Add("Ubicazione impianto", (string.IsNullOrEmpty(i.imubicaz) ? string.Empty : i.imubicaz));
                    altri.Add("Zona manutenzione", (string.IsNullOrEmpty(i.imzonman) ? string.Empty : i.imzonman));
                    altri.Add("Pubblico/privato", (string.IsNullOrEmpty(i.imflpupr) ? string.Empty : i.imflpupr));
                    altri.Add("Zona chiamate", (string.IsNullOrEmpty(i.imzonchi) ? string.Empty : i.imzonchi));
                    altri.Add("Zona supervisione", (string.IsNullOrEmpty(i.imzonsup) ? string.Empty : i.imzonsup));
                    altri.Add("Data inizio manutenzione", (i.imdainma == null ? string.Empty : i.imdainma.ToString()));
                    altri.Add("Data fine manutenzione", (string.IsNullOrEmpty(i.imdafima.ToString()) ? string.Empty : i.imdafima.ToString()));
                    altri.Add("Data costruzione", (string.IsNullOrEmpty(i.imdatcos.ToString()) ? string.Empty : i.imdatcos.ToString()));
                    // The remote assistance number and the customer email that follows are
                    // strings. A null or empty value shows as a blank entry.
                    altri.Add("Numero telesoccorso ", (string.IsNullOrEmpty(i.imteleso) ? string.Empty : i.imteleso));
                    altri.Add("Email cliente", (string.IsNullOrEmpty(i.an_email) ? string.Empty : i.an_email));
                    altri.Add("Ultimo cliente", (string.IsNullOrEmpty(i.imultcli) ? string.Empty : i.imultcli));
                    altri.Add("Codice cliente", (string.IsNullOrEmpty(i.ancodice) ? string.Empty : i.ancodice));
                    altri.Add("Tipo anagrafica", (string.IsNullOrEmpty(i.antipcon) ? string.Empty : i.antipcon));
                    break;
            }
            // altri holds 0, 4 or 57 entries depending on the tenant. Within a tenant the count is
            // fixed, because empty data produces blank values instead of skipped labels.
            chiOut.altri = altri;
            // imazirif is copied as is. No formatting or encoding is applied to it.
            chiOut.imazirif = i.imazirif;
            // imrefref receives the same input value it was given at the start, so the output
            // field is unchanged by this line.
            chiOut.imrefref = i.imrefref;
            // The filled object is returned. Its dictionary and strings are newly built here,
            // except for the fields copied directly from the input.
            return chiOut;
        }
    }
}
