/*
 * Turns one stored report record into its display form: three header strings and the report date
 * are copied across, and a label-to-text dictionary of detail rows is built by tenant code. The
 * single method reads only its two arguments, keeps no state between calls and returns a new
 * object each time. Seven tenant codes (LORMEDEX, GITSR, LIFTA, CALVEBEX, LABSE, DISCO, VELRIDOR)
 * run separate copies of one long row list. Every other code, a null code included, gets a short
 * list of closure codes, description, notes and the raw outcome code. In both lists a row appears
 * only when its source value is present and not blank, and a few coded values are turned into
 * words first.
 */
using DalnoVia.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security.Claims;
using System.Text;
using System.Net.Http;
using System.Net.Http.Headers;
using FirebaseAdmin.Messaging;
using SD = System.Drawing;
using Cronos;
using Microsoft.Extensions.Logging;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Builds the display form of one stored report. The three header strings and the report
        /// date are copied for every tenant, and the detail rows depend on the tenant code. An
        /// unrecognised tenant is not an error; it just gets the short row set.
        /// </summary>
        private Sto_Rapp_out fillSto_Rapp_Out(Sto_Rapp i, String tenant)
        {
            // A fresh output object is made for every call, so two reports never share a
            // dictionary or header strings. The record i must not be null: the next lines read its
            // fields without checking it, and a null record fails there before any branch runs.
            Sto_Rapp_out s = new Sto_Rapp_out();

            // Null or empty becomes String.Empty and anything else is trimmed, so this header
            // field is never null on the output. Example: "  AB12 " becomes "AB12" and null
            // becomes "". A whitespace-only value also ends up as "" after the trim.
            s.tccodice = (String.IsNullOrEmpty(i.tccodice) ? String.Empty : i.tccodice.Trim());
            // Same null-to-empty and trim rule as the code above. Each header string is read on
            // its own, so one may be filled while the other is empty.
            s.tcdescri = (String.IsNullOrEmpty(i.tcdescri) ? String.Empty : i.tcdescri.Trim());
            // The outcome note gets the same treatment. Unlike the detail rows it is always set on
            // the output, possibly to an empty string, so a reader of the result needs no null
            // check for it.
            s.note_esito = (String.IsNullOrEmpty(i.note_esito) ? String.Empty : i.note_esito.Trim());
            // Copied as is, with no check and no formatting. How the report date is shown is left
            // to whatever uses the output; only the detail rows below turn values into text.
            s.data_rapportino = i.data_rapportino;

            // Each label is both the display text and the dictionary key, so a branch may add each
            // label only once. Rows are added in display order.
            Dictionary<String, String> d = new Dictionary<string, string>();
            // Tenant codes match exactly and are case-sensitive. A lower-case or padded code, or
            // any code not listed, falls to the default branch and gets the short list.
            switch (tenant)
            {
                // The LORMEDEX, GITSR, LIFTA, CALVEBEX, LABSE and VELRIDOR branches build the same labels
                // in the same order from the same fields. A change to one branch must be repeated
                // in all six, or those tenants will show different lists for the same report.
                case "LORMEDEX":
                    // The two-part guard drops null, empty and whitespace-only values.
                    // IsNullOrEmpty catches the first two and the trimmed comparison catches a
                    // value like "   ". Almost every text row in every branch uses this same
                    // guard, and the stored value is trimmed again before it is added.
                    if (!String.IsNullOrEmpty(i.codice_segnalazione) && !i.codice_segnalazione.Trim().Equals(String.Empty))
                    {
                        // The label is the key. A second Add with the same label would throw
                        // ArgumentException, which is why each label string appears only once in a
                        // branch.
                        d.Add("Codice segnalazione", i.codice_segnalazione.Trim());
                    }

                    // Shown only when non-blank. It does not depend on the report code row above,
                    // so either, both or neither may appear.
                    if (!String.IsNullOrEmpty(i.seriale_chiamata) && !i.seriale_chiamata.Trim().Equals(String.Empty))
                    {
                        d.Add("N° Chiamata", i.seriale_chiamata.Trim());
                    }

                    // The maintenance row hangs on codice_intervento alone; the two description
                    // parts are optional extras and cannot create the row by themselves. Example:
                    // codice "M01", cidescri "Annuale", cidessup blank gives "M01 - Annuale"; with
                    // cidessup "Extra" too it gives "M01 - Annuale - Extra".
                    if (!String.IsNullOrEmpty(i.codice_intervento) && !i.codice_intervento.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_manutenzione = new StringBuilder();
                        sb_manutenzione.Append(i.codice_intervento.Trim());
                        // Each description part gets the full blank test on its own. A blank
                        // cidescri with cidessup "Extra" therefore gives "M01 - Extra", with a
                        // single separator and no empty gap.
                        if (!String.IsNullOrEmpty(i.cidescri) && !i.cidescri.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidescri.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.cidessup) && !i.cidessup.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidessup.Trim());
                        }
                        d.Add("Manutenzione", sb_manutenzione.ToString());
                    }


                    // Any present value makes the row; there is no lower bound here, unlike the
                    // numeric rows further down. The text comes from the value's parameterless
                    // ToString, so its format is not fixed by this method.
                    if (i.data_manutenzione.HasValue)
                    {
                        d.Add("Data manutenzione", i.data_manutenzione.Value.ToString());
                    }

                    // Only the exact codes "1" and "0" produce a row. The inner switch compares
                    // the untrimmed value, so " 1", "2" or any other non-blank code passes this
                    // guard yet adds nothing, and the Stato finale label is then absent.
                    if (!String.IsNullOrEmpty(i.stato_finale) && !i.stato_finale.Trim().Equals(String.Empty))
                    {
                        string stato_finale_desc = String.Empty;
                        switch (i.stato_finale)
                        {
                            case "1":
                                stato_finale_desc = "In Funzione";
                                // The Add sits inside each case rather than after the switch. That
                                // placement is what keeps an unknown code from adding an empty
                                // Stato finale row.
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                            case "0":
                                stato_finale_desc = "Fermo";
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                        }
                    }

                    // Unlike stato finale, every non-blank value yields a row here. "1" and "P"
                    // read as Positivo; anything else, including "0", lower-case "p" or a padded "
                    // 1", reads as Negativo.
                    if (!String.IsNullOrEmpty(i.esito_intervento) && !i.esito_intervento.Trim().Equals(String.Empty))
                    {
                        string esito_intervento_desc = String.Empty;
                        // Matching is exact and case-sensitive on the raw stored value. The guard
                        // above trims only for its blank test and does not change what this switch
                        // sees.
                        switch (i.esito_intervento)
                        {
                            case "1":
                                esito_intervento_desc = "Positivo";
                                break;
                            case "P":
                                esito_intervento_desc = "Positivo";
                                break;
                            default:
                                esito_intervento_desc = "Negativo";
                                break;
                        }
                        // Added after the switch, so once the guard passes this label is always
                        // present, whatever the code was.
                        d.Add("Esito intervento", esito_intervento_desc);
                    }

                    // The free-text rows from here to tipo intervento share one shape: skip when
                    // blank, otherwise add the trimmed text under a fixed label. They are added in
                    // the order written, one row per field.
                    if (!String.IsNullOrEmpty(i.descrizione_intervento) && !i.descrizione_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Descrizione intervento", i.descrizione_intervento.Trim());
                    }

                    // Reported defects are shown as stored, trimmed. A value that is only spaces
                    // is treated as missing and adds no row.
                    if (!String.IsNullOrEmpty(i.difetti_riscontrati) && !i.difetti_riscontrati.Trim().Equals(String.Empty))
                    {
                        d.Add("Difetti riscontrati", i.difetti_riscontrati.Trim());
                    }

                    // Work done is independent of the defects row; either can appear without the
                    // other.
                    if (!String.IsNullOrEmpty(i.lavoro_eseguito) && !i.lavoro_eseguito.Trim().Equals(String.Empty))
                    {
                        d.Add("Lavoro eseguito", i.lavoro_eseguito.Trim());
                    }

                    // These intervention notes are a detail row and are separate from the
                    // note_esito header copied into the output before the switch.
                    if (!String.IsNullOrEmpty(i.note_intervento) && !i.note_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note intervento", i.note_intervento.Trim());
                    }

                    // Shown as stored, trimmed, with no code translation, unlike stato finale and
                    // esito intervento above.
                    if (!String.IsNullOrEmpty(i.tipo_intervento) && !i.tipo_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Tipo intervento", i.tipo_intervento.Trim());
                    }

                    // Ten closure slots follow, each built the same way and keyed Codice Chiusura
                    // 1 to 10. A slot needs its own non-blank codice_chiusura; cc and ccds are
                    // added, trimmed, when non-empty. Example: codice "C7", cc "Guasto", ccds
                    // "Porta" gives "C7 - Guasto - Porta". Gaps are allowed, so slot 3 can appear
                    // without slots 1 and 2.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_1) && !i.codice_chiusura_1.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_1 = new StringBuilder();
                        sb_chiusura_1.Append(i.codice_chiusura_1.Trim());
                        // The extras here are tested with IsNullOrEmpty alone, a looser test than
                        // the trimmed-blank check used for the maintenance descriptions above.
                        if (!String.IsNullOrEmpty(i.cc1))
                        {
                            sb_chiusura_1.Append(" - " + i.cc1.Trim());
                        }
                        // ccds does not depend on cc. With cc empty and ccds "Porta", codice "C7"
                        // becomes "C7 - Porta".
                        if (!String.IsNullOrEmpty(i.ccds1))
                        {
                            sb_chiusura_1.Append(" - " + i.ccds1.Trim());
                        }
                        // The numeral in each label must match the slot it reads from, since the
                        // label is all that tells the ten slots apart in the output.
                        d.Add("Codice Chiusura 1", sb_chiusura_1.ToString());
                    }

                    // Slot 2 reads codice_chiusura_2, cc2 and ccds2. A copied block that misses
                    // renaming one of the three fields shows one slot's data under another label,
                    // and a repeated label makes Add throw.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_2) && !i.codice_chiusura_2.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_2 = new StringBuilder();
                        sb_chiusura_2.Append(i.codice_chiusura_2.Trim());
                        if (!String.IsNullOrEmpty(i.cc2))
                        {
                            sb_chiusura_2.Append(" - " + i.cc2.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds2))
                        {
                            sb_chiusura_2.Append(" - " + i.ccds2.Trim());
                        }
                        d.Add("Codice Chiusura 2", sb_chiusura_2.ToString());
                    }

                    // Slot 3 follows the same rule: its own code must be non-blank, whatever slots
                    // 1 and 2 hold.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_3) && !i.codice_chiusura_3.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_3 = new StringBuilder();
                        sb_chiusura_3.Append(i.codice_chiusura_3.Trim());
                        if (!String.IsNullOrEmpty(i.cc3))
                        {
                            sb_chiusura_3.Append(" - " + i.cc3.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds3))
                        {
                            sb_chiusura_3.Append(" - " + i.ccds3.Trim());
                        }
                        d.Add("Codice Chiusura 3", sb_chiusura_3.ToString());
                    }

                    // Slot 4: code required, cc4 and ccds4 optional, joined with " - ".
                    if (!String.IsNullOrEmpty(i.codice_chiusura_4) && !i.codice_chiusura_4.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_4 = new StringBuilder();
                        sb_chiusura_4.Append(i.codice_chiusura_4.Trim());
                        if (!String.IsNullOrEmpty(i.cc4))
                        {
                            sb_chiusura_4.Append(" - " + i.cc4.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds4))
                        {
                            sb_chiusura_4.Append(" - " + i.ccds4.Trim());
                        }
                        d.Add("Codice Chiusura 4", sb_chiusura_4.ToString());
                    }

                    // Slot 5. Each StringBuilder is local to its block, so nothing built for an
                    // earlier slot leaks into this one.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_5) && !i.codice_chiusura_5.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_5 = new StringBuilder();
                        sb_chiusura_5.Append(i.codice_chiusura_5.Trim());
                        if (!String.IsNullOrEmpty(i.cc5))
                        {
                            sb_chiusura_5.Append(" - " + i.cc5.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds5))
                        {
                            sb_chiusura_5.Append(" - " + i.ccds5.Trim());
                        }
                        d.Add("Codice Chiusura 5", sb_chiusura_5.ToString());
                    }

                    // Slot 6, same pattern; only the numbered fields change.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_6) && !i.codice_chiusura_6.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_6 = new StringBuilder();
                        sb_chiusura_6.Append(i.codice_chiusura_6.Trim());
                        if (!String.IsNullOrEmpty(i.cc6))
                        {
                            sb_chiusura_6.Append(" - " + i.cc6.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds6))
                        {
                            sb_chiusura_6.Append(" - " + i.ccds6.Trim());
                        }
                        d.Add("Codice Chiusura 6", sb_chiusura_6.ToString());
                    }

                    // Slot 7. If codice_chiusura_7 is blank, cc7 and ccds7 are never read, even
                    // when they hold text.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_7) && !i.codice_chiusura_7.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_7 = new StringBuilder();
                        sb_chiusura_7.Append(i.codice_chiusura_7.Trim());
                        if (!String.IsNullOrEmpty(i.cc7))
                        {
                            sb_chiusura_7.Append(" - " + i.cc7.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds7))
                        {
                            sb_chiusura_7.Append(" - " + i.ccds7.Trim());
                        }
                        d.Add("Codice Chiusura 7", sb_chiusura_7.ToString());
                    }

                    // Slot 8, built like the others.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_8) && !i.codice_chiusura_8.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_8 = new StringBuilder();
                        sb_chiusura_8.Append(i.codice_chiusura_8.Trim());
                        if (!String.IsNullOrEmpty(i.cc8))
                        {
                            sb_chiusura_8.Append(" - " + i.cc8.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds8))
                        {
                            sb_chiusura_8.Append(" - " + i.ccds8.Trim());
                        }
                        d.Add("Codice Chiusura 8", sb_chiusura_8.ToString());
                    }

                    // Slot 9, built like the others.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_9) && !i.codice_chiusura_9.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_9 = new StringBuilder();
                        sb_chiusura_9.Append(i.codice_chiusura_9.Trim());
                        if (!String.IsNullOrEmpty(i.cc9))
                        {
                            sb_chiusura_9.Append(" - " + i.cc9.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds9))
                        {
                            sb_chiusura_9.Append(" - " + i.ccds9.Trim());
                        }
                        d.Add("Codice Chiusura 9", sb_chiusura_9.ToString());
                    }

                    // Slot 10 is the last closure slot. The record offers no eleventh, so a report
                    // shows at most ten closure rows.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_10) && !i.codice_chiusura_10.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_10 = new StringBuilder();
                        sb_chiusura_10.Append(i.codice_chiusura_10.Trim());
                        if (!String.IsNullOrEmpty(i.cc10))
                        {
                            sb_chiusura_10.Append(" - " + i.cc10.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds10))
                        {
                            sb_chiusura_10.Append(" - " + i.ccds10.Trim());
                        }
                        d.Add("Codice Chiusura 10", sb_chiusura_10.ToString());
                    }

                    // The signature value is shown as text, trimmed. The row holds whatever string
                    // the record stores for it.
                    if (!String.IsNullOrEmpty(i.firma) && !i.firma.Trim().Equals(String.Empty))
                    {
                        d.Add("Firma", i.firma.Trim());
                    }

                    // Voucher number row; shown only when non-blank.
                    if (!String.IsNullOrEmpty(i.ser_buono) && !i.ser_buono.Trim().Equals(String.Empty))
                    {
                        d.Add("N° buono", i.ser_buono.Trim());
                    }

                    // The report serial is a detail row and is not copied into any header field of
                    // the output.
                    if (!String.IsNullOrEmpty(i.seriale_rapportino) && !i.seriale_rapportino.Trim().Equals(String.Empty))
                    {
                        d.Add("Seriale rapportino", i.seriale_rapportino.Trim());
                    }

                    // Payment and its note are separate rows, so a note can appear with no payment
                    // value, and the reverse.
                    if (!String.IsNullOrEmpty(i.pagamento) && !i.pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Pagamento", i.pagamento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.note_pagamento) && !i.note_pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note pagamento", i.note_pagamento.Trim());
                    }

                    // The plant code row is independent of the address row below; a report may
                    // show one without the other.
                    if (!String.IsNullOrEmpty(i.codice_impianto) && !i.codice_impianto.Trim().Equals(String.Empty))
                    {
                        d.Add("Cod. impianto", i.codice_impianto.Trim());
                    }

                    // The address row needs a non-blank street. Type, house number, internal
                    // number and staircase are optional and joined in a fixed order. Example: tipo
                    // "Via", street "Roma", number 12, num2 "3", scala "B" gives "Via Roma ,12
                    // Int: 3 Scala: B".
                    if (!String.IsNullOrEmpty(i.indirizzo) && !i.indirizzo.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_indirizzo = new StringBuilder();
                        string indirizzo_tipo = (String.IsNullOrEmpty(i.indirizzo_tipo) ? String.Empty : i.indirizzo_tipo.Trim());
                        // This cannot come out empty here, because the enclosing check already
                        // requires a non-blank street; the street part is always appended.
                        string indirizzo = (String.IsNullOrEmpty(i.indirizzo) ? String.Empty : i.indirizzo.Trim());
                        string indirizzo_num = String.Empty;
                        // The house number is a nullable number. It is shown only when present and
                        // greater than zero, so 0 or a negative number drops the number part
                        // entirely.
                        if (i.indirizzo_num.HasValue)
                        {
                            if (i.indirizzo_num.Value > 0)
                            {
                                // Goes through the nullable wrapper's ToString, which formats the
                                // held value since HasValue was just checked.
                                indirizzo_num = i.indirizzo_num.ToString().Trim();
                            }
                        }
                        // Internal number and staircase are text and use the null-to-empty and
                        // trim rule; a value of only spaces ends empty and is skipped below.
                        string indirizzo_num2 = (String.IsNullOrEmpty(i.indirizzo_num2) ? String.Empty : i.indirizzo_num2.Trim());
                        string indirizzo_scala = (String.IsNullOrEmpty(i.indirizzo_scala) ? String.Empty : i.indirizzo_scala.Trim());

                        if (!String.IsNullOrEmpty(indirizzo_tipo))
                        {
                            sb_indirizzo.Append(indirizzo_tipo);
                        }

                        if (!String.IsNullOrEmpty(indirizzo))
                        {
                            sb_indirizzo.Append(" " + indirizzo);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_num))
                        {
                            // The separator before the number is " ," (space, then comma), so "Via
                            // Roma" plus 12 becomes "Via Roma ,12".
                            sb_indirizzo.Append(" ," + indirizzo_num);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_num2))
                        {
                            // Adds " Int: " before the internal number; num2 "3" appends " Int:
                            // 3".
                            sb_indirizzo.Append(" Int: " + indirizzo_num2);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_scala))
                        {
                            // Staircase is the last part; scala "B" appends " Scala: B".
                            sb_indirizzo.Append(" Scala: " + indirizzo_scala);
                        }

                        d.Add("Indirizzo imp", sb_indirizzo.ToString());
                    }

                    // Added as stored, without the Trim the other text rows get, so spaces around
                    // azienda_tecnico reach the display. The guard still drops blank values.
                    if (!String.IsNullOrEmpty(i.azienda_tecnico) && !i.azienda_tecnico.Trim().Equals(String.Empty))
                    {
                        d.Add("Azienda", i.azienda_tecnico);
                    }

                    // Any non-blank generato yields the row. Exactly "S" gives SI; every other
                    // value, including lower-case "s" or a padded " S", gives NO.
                    if (!String.IsNullOrEmpty(i.generato) && !i.generato.Trim().Equals(String.Empty))
                    {
                        String generato_desc = String.Empty;
                        switch (i.generato)
                        {
                            case "S":
                                generato_desc = "SI";
                                break;
                            default:
                                generato_desc = "NO";
                                break;
                        }

                        d.Add("Rapportino importato", generato_desc);
                    }

                    // The numeric rows from here on share one rule: an absent, zero or negative
                    // value adds no row, and only a strictly positive value is shown. Example:
                    // ore_lavoro 0 adds nothing, while 3 adds the row with that value's default
                    // text.
                    if (i.ore_lavoro.HasValue)
                    {
                        if (i.ore_lavoro.Value > 0)
                        {
                            d.Add("Ore lavoro", i.ore_lavoro.Value.ToString());
                        }
                    }

                    // Travel expenses follow the positive-only rule, so a stored 0 and a missing
                    // value look the same on screen.
                    if (i.spese_viaggio.HasValue)
                    {
                        if (i.spese_viaggio.Value > 0)
                        {
                            d.Add("Spese viaggio", i.spese_viaggio.Value.ToString());
                        }
                    }

                    if (i.materiale.HasValue)
                    {
                        if (i.materiale.Value > 0)
                        {
                            d.Add("Materiale", i.materiale.Value.ToString());
                        }
                    }

                    if (i.anticipo.HasValue)
                    {
                        if (i.anticipo.Value > 0)
                        {
                            d.Add("Anticipo", i.anticipo.Value.ToString());
                        }
                    }

                    // Labour cost row, positive values only.
                    if (i.manodopera.HasValue)
                    {
                        if (i.manodopera.Value > 0)
                        {
                            d.Add("Manodopera", i.manodopera.Value.ToString());
                        }
                    }

                    if (i.diritto_chiamata.HasValue)
                    {
                        if (i.diritto_chiamata.Value > 0)
                        {
                            d.Add("Diritto chiamata", i.diritto_chiamata.Value.ToString());
                        }
                    }

                    // The total is read from the record, not added up from the rows above, so it
                    // is shown as stored; zero or less hides it like the others.
                    if (i.totale.HasValue)
                    {
                        if (i.totale.Value > 0)
                        {
                            d.Add("Totale", i.totale.Value.ToString());
                        }
                    }

                    // The whole full list for this tenant is built before this break. Nothing
                    // below runs for LORMEDEX, and the branches share no code, so each keeps its own
                    // copy of the rules.
                    break;
                // Same full list as LORMEDEX, label for label and in the same order. Keep the two in
                // step.
                case "GITSR":

                    // GITSR opens with the same guard as LORMEDEX: a null, empty or space-only
                    // code adds nothing.
                    if (!String.IsNullOrEmpty(i.codice_segnalazione) && !i.codice_segnalazione.Trim().Equals(String.Empty))
                    {
                        d.Add("Codice segnalazione", i.codice_segnalazione.Trim());
                    }

                    // The call serial is trimmed before display, so " 123 " shows as "123".
                    if (!String.IsNullOrEmpty(i.seriale_chiamata) && !i.seriale_chiamata.Trim().Equals(String.Empty))
                    {
                        d.Add("N° Chiamata", i.seriale_chiamata.Trim());
                    }

                    // As in LORMEDEX: the row needs a non-blank codice_intervento, and cidescri and
                    // cidessup are added only when non-blank. "X" plus "Y" gives "X - Y".
                    if (!String.IsNullOrEmpty(i.codice_intervento) && !i.codice_intervento.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_manutenzione = new StringBuilder();
                        sb_manutenzione.Append(i.codice_intervento.Trim());
                        if (!String.IsNullOrEmpty(i.cidescri) && !i.cidescri.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidescri.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.cidessup) && !i.cidessup.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidessup.Trim());
                        }
                        d.Add("Manutenzione", sb_manutenzione.ToString());
                    }


                    // Any present maintenance date gives the row; its text comes from the value's
                    // own ToString.
                    if (i.data_manutenzione.HasValue)
                    {
                        d.Add("Data manutenzione", i.data_manutenzione.Value.ToString());
                    }

                    // Only "1" and "0" give a Stato finale row; other non-blank codes leave the
                    // label out.
                    if (!String.IsNullOrEmpty(i.stato_finale) && !i.stato_finale.Trim().Equals(String.Empty))
                    {
                        string stato_finale_desc = String.Empty;
                        switch (i.stato_finale)
                        {
                            // "1" maps to In Funzione and "0" to Fermo. There is no default case,
                            // which is what makes unknown codes silent.
                            case "1":
                                stato_finale_desc = "In Funzione";
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                            case "0":
                                stato_finale_desc = "Fermo";
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                        }
                    }

                    // Every non-blank outcome gives a row; "1" or "P" show Positivo, anything else
                    // Negativo.
                    if (!String.IsNullOrEmpty(i.esito_intervento) && !i.esito_intervento.Trim().Equals(String.Empty))
                    {
                        string esito_intervento_desc = String.Empty;
                        switch (i.esito_intervento)
                        {
                            case "1":
                                esito_intervento_desc = "Positivo";
                                break;
                            // "P" is a second spelling for the positive outcome. Only upper-case
                            // "P" matches, so "p" falls to Negativo.
                            case "P":
                                esito_intervento_desc = "Positivo";
                                break;
                            default:
                                esito_intervento_desc = "Negativo";
                                break;
                        }
                        d.Add("Esito intervento", esito_intervento_desc);
                    }

                    // The free-text rows in this branch keep the LORMEDEX order: description,
                    // defects, work done, notes, type.
                    if (!String.IsNullOrEmpty(i.descrizione_intervento) && !i.descrizione_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Descrizione intervento", i.descrizione_intervento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.difetti_riscontrati) && !i.difetti_riscontrati.Trim().Equals(String.Empty))
                    {
                        d.Add("Difetti riscontrati", i.difetti_riscontrati.Trim());
                    }

                    // Work done row, trimmed, independent of every other row.
                    if (!String.IsNullOrEmpty(i.lavoro_eseguito) && !i.lavoro_eseguito.Trim().Equals(String.Empty))
                    {
                        d.Add("Lavoro eseguito", i.lavoro_eseguito.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.note_intervento) && !i.note_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note intervento", i.note_intervento.Trim());
                    }

                    // The intervention type is shown raw, trimmed, without a lookup.
                    if (!String.IsNullOrEmpty(i.tipo_intervento) && !i.tipo_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Tipo intervento", i.tipo_intervento.Trim());
                    }

                    // Closure slot 1 for GITSR: needs a non-blank code; cc1 and ccds1 are added,
                    // trimmed, when non-empty. Code "A1" with only cc1 "Fine" gives "A1 - Fine".
                    if (!String.IsNullOrEmpty(i.codice_chiusura_1) && !i.codice_chiusura_1.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_1 = new StringBuilder();
                        sb_chiusura_1.Append(i.codice_chiusura_1.Trim());
                        // The test on cc1 is IsNullOrEmpty only, as in the other full branches.
                        if (!String.IsNullOrEmpty(i.cc1))
                        {
                            sb_chiusura_1.Append(" - " + i.cc1.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds1))
                        {
                            sb_chiusura_1.Append(" - " + i.ccds1.Trim());
                        }
                        // The label spelling Codice Chiusura must stay the same in every full
                        // branch, or the same slot would show under different labels for different
                        // tenants.
                        d.Add("Codice Chiusura 1", sb_chiusura_1.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_2) && !i.codice_chiusura_2.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_2 = new StringBuilder();
                        sb_chiusura_2.Append(i.codice_chiusura_2.Trim());
                        if (!String.IsNullOrEmpty(i.cc2))
                        {
                            sb_chiusura_2.Append(" - " + i.cc2.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds2))
                        {
                            sb_chiusura_2.Append(" - " + i.ccds2.Trim());
                        }
                        d.Add("Codice Chiusura 2", sb_chiusura_2.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_3) && !i.codice_chiusura_3.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_3 = new StringBuilder();
                        sb_chiusura_3.Append(i.codice_chiusura_3.Trim());
                        if (!String.IsNullOrEmpty(i.cc3))
                        {
                            sb_chiusura_3.Append(" - " + i.cc3.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds3))
                        {
                            sb_chiusura_3.Append(" - " + i.ccds3.Trim());
                        }
                        d.Add("Codice Chiusura 3", sb_chiusura_3.ToString());
                    }

                    // Slot 4 for GITSR, built as in LORMEDEX.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_4) && !i.codice_chiusura_4.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_4 = new StringBuilder();
                        sb_chiusura_4.Append(i.codice_chiusura_4.Trim());
                        if (!String.IsNullOrEmpty(i.cc4))
                        {
                            sb_chiusura_4.Append(" - " + i.cc4.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds4))
                        {
                            sb_chiusura_4.Append(" - " + i.ccds4.Trim());
                        }
                        d.Add("Codice Chiusura 4", sb_chiusura_4.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_5) && !i.codice_chiusura_5.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_5 = new StringBuilder();
                        sb_chiusura_5.Append(i.codice_chiusura_5.Trim());
                        if (!String.IsNullOrEmpty(i.cc5))
                        {
                            sb_chiusura_5.Append(" - " + i.cc5.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds5))
                        {
                            sb_chiusura_5.Append(" - " + i.ccds5.Trim());
                        }
                        d.Add("Codice Chiusura 5", sb_chiusura_5.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_6) && !i.codice_chiusura_6.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_6 = new StringBuilder();
                        sb_chiusura_6.Append(i.codice_chiusura_6.Trim());
                        if (!String.IsNullOrEmpty(i.cc6))
                        {
                            sb_chiusura_6.Append(" - " + i.cc6.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds6))
                        {
                            sb_chiusura_6.Append(" - " + i.ccds6.Trim());
                        }
                        d.Add("Codice Chiusura 6", sb_chiusura_6.ToString());
                    }

                    // Slot 7: cc7 and ccds7 are read only once codice_chiusura_7 passes the guard.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_7) && !i.codice_chiusura_7.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_7 = new StringBuilder();
                        sb_chiusura_7.Append(i.codice_chiusura_7.Trim());
                        if (!String.IsNullOrEmpty(i.cc7))
                        {
                            sb_chiusura_7.Append(" - " + i.cc7.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds7))
                        {
                            sb_chiusura_7.Append(" - " + i.ccds7.Trim());
                        }
                        d.Add("Codice Chiusura 7", sb_chiusura_7.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_8) && !i.codice_chiusura_8.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_8 = new StringBuilder();
                        sb_chiusura_8.Append(i.codice_chiusura_8.Trim());
                        if (!String.IsNullOrEmpty(i.cc8))
                        {
                            sb_chiusura_8.Append(" - " + i.cc8.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds8))
                        {
                            sb_chiusura_8.Append(" - " + i.ccds8.Trim());
                        }
                        d.Add("Codice Chiusura 8", sb_chiusura_8.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_9) && !i.codice_chiusura_9.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_9 = new StringBuilder();
                        sb_chiusura_9.Append(i.codice_chiusura_9.Trim());
                        if (!String.IsNullOrEmpty(i.cc9))
                        {
                            sb_chiusura_9.Append(" - " + i.cc9.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds9))
                        {
                            sb_chiusura_9.Append(" - " + i.ccds9.Trim());
                        }
                        d.Add("Codice Chiusura 9", sb_chiusura_9.ToString());
                    }

                    // Slot 10 closes the closure list for this branch.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_10) && !i.codice_chiusura_10.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_10 = new StringBuilder();
                        sb_chiusura_10.Append(i.codice_chiusura_10.Trim());
                        if (!String.IsNullOrEmpty(i.cc10))
                        {
                            sb_chiusura_10.Append(" - " + i.cc10.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds10))
                        {
                            sb_chiusura_10.Append(" - " + i.ccds10.Trim());
                        }
                        d.Add("Codice Chiusura 10", sb_chiusura_10.ToString());
                    }

                    // Signature row, trimmed, shown only when non-blank.
                    if (!String.IsNullOrEmpty(i.firma) && !i.firma.Trim().Equals(String.Empty))
                    {
                        d.Add("Firma", i.firma.Trim());
                    }

                    // Voucher number row; the label starts with the same N° character as the call
                    // number label.
                    if (!String.IsNullOrEmpty(i.ser_buono) && !i.ser_buono.Trim().Equals(String.Empty))
                    {
                        d.Add("N° buono", i.ser_buono.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.seriale_rapportino) && !i.seriale_rapportino.Trim().Equals(String.Empty))
                    {
                        d.Add("Seriale rapportino", i.seriale_rapportino.Trim());
                    }

                    // Payment row; its note below is checked separately.
                    if (!String.IsNullOrEmpty(i.pagamento) && !i.pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Pagamento", i.pagamento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.note_pagamento) && !i.note_pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note pagamento", i.note_pagamento.Trim());
                    }

                    // Plant code row, trimmed.
                    if (!String.IsNullOrEmpty(i.codice_impianto) && !i.codice_impianto.Trim().Equals(String.Empty))
                    {
                        d.Add("Cod. impianto", i.codice_impianto.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.indirizzo) && !i.indirizzo.Trim().Equals(String.Empty))
                    {
                        // The address text is assembled in a new builder each call; parts are
                        // appended only when non-empty.
                        StringBuilder sb_indirizzo = new StringBuilder();
                        string indirizzo_tipo = (String.IsNullOrEmpty(i.indirizzo_tipo) ? String.Empty : i.indirizzo_tipo.Trim());
                        string indirizzo = (String.IsNullOrEmpty(i.indirizzo) ? String.Empty : i.indirizzo.Trim());
                        string indirizzo_num = String.Empty;
                        // A missing house number and a number of 0 both leave the number out of
                        // the address.
                        if (i.indirizzo_num.HasValue)
                        {
                            if (i.indirizzo_num.Value > 0)
                            {
                                indirizzo_num = i.indirizzo_num.ToString().Trim();
                            }
                        }
                        string indirizzo_num2 = (String.IsNullOrEmpty(i.indirizzo_num2) ? String.Empty : i.indirizzo_num2.Trim());
                        string indirizzo_scala = (String.IsNullOrEmpty(i.indirizzo_scala) ? String.Empty : i.indirizzo_scala.Trim());

                        if (!String.IsNullOrEmpty(indirizzo_tipo))
                        {
                            sb_indirizzo.Append(indirizzo_tipo);
                        }

                        if (!String.IsNullOrEmpty(indirizzo))
                        {
                            sb_indirizzo.Append(" " + indirizzo);
                        }

                        // Adds " ," and the number, e.g. " ,7" for house number 7.
                        if (!String.IsNullOrEmpty(indirizzo_num))
                        {
                            sb_indirizzo.Append(" ," + indirizzo_num);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_num2))
                        {
                            sb_indirizzo.Append(" Int: " + indirizzo_num2);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_scala))
                        {
                            sb_indirizzo.Append(" Scala: " + indirizzo_scala);
                        }

                        // Added under the single label Indirizzo imp; with no street the whole
                        // row, type and staircase included, is missing.
                        d.Add("Indirizzo imp", sb_indirizzo.ToString());
                    }

                    // The company name is added untrimmed here too, exactly as in LORMEDEX.
                    if (!String.IsNullOrEmpty(i.azienda_tecnico) && !i.azienda_tecnico.Trim().Equals(String.Empty))
                    {
                        d.Add("Azienda", i.azienda_tecnico);
                    }

                    // Import flag row: "S" gives SI, any other non-blank value NO.
                    if (!String.IsNullOrEmpty(i.generato) && !i.generato.Trim().Equals(String.Empty))
                    {
                        String generato_desc = String.Empty;
                        switch (i.generato)
                        {
                            case "S":
                                generato_desc = "SI";
                                break;
                            default:
                                generato_desc = "NO";
                                break;
                        }

                        d.Add("Rapportino importato", generato_desc);
                    }

                    // Hours are shown only when greater than zero.
                    if (i.ore_lavoro.HasValue)
                    {
                        if (i.ore_lavoro.Value > 0)
                        {
                            d.Add("Ore lavoro", i.ore_lavoro.Value.ToString());
                        }
                    }

                    if (i.spese_viaggio.HasValue)
                    {
                        if (i.spese_viaggio.Value > 0)
                        {
                            d.Add("Spese viaggio", i.spese_viaggio.Value.ToString());
                        }
                    }

                    // Material row, positive values only.
                    if (i.materiale.HasValue)
                    {
                        if (i.materiale.Value > 0)
                        {
                            d.Add("Materiale", i.materiale.Value.ToString());
                        }
                    }

                    if (i.anticipo.HasValue)
                    {
                        if (i.anticipo.Value > 0)
                        {
                            d.Add("Anticipo", i.anticipo.Value.ToString());
                        }
                    }

                    if (i.manodopera.HasValue)
                    {
                        if (i.manodopera.Value > 0)
                        {
                            d.Add("Manodopera", i.manodopera.Value.ToString());
                        }
                    }

                    // The call-out charge row follows the same positive-only rule.
                    if (i.diritto_chiamata.HasValue)
                    {
                        if (i.diritto_chiamata.Value > 0)
                        {
                            d.Add("Diritto chiamata", i.diritto_chiamata.Value.ToString());
                        }
                    }

                    // Total row, positive values only, taken straight from the record.
                    if (i.totale.HasValue)
                    {
                        if (i.totale.Value > 0)
                        {
                            d.Add("Totale", i.totale.Value.ToString());
                        }
                    }

                    // Ends the GITSR list. C# does not allow one non-empty case to fall through
                    // into the next, so every branch needs its own break.
                    break;
                // Same full list as LORMEDEX. Any change here has to be mirrored in the other five
                // full branches.
                case "LIFTA":

                    // LIFTA starts the same full list. The seven full branches run separate copies
                    // of the same row code, so an edit to one does not reach the others.
                    if (!String.IsNullOrEmpty(i.codice_segnalazione) && !i.codice_segnalazione.Trim().Equals(String.Empty))
                    {
                        d.Add("Codice segnalazione", i.codice_segnalazione.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.seriale_chiamata) && !i.seriale_chiamata.Trim().Equals(String.Empty))
                    {
                        d.Add("N° Chiamata", i.seriale_chiamata.Trim());
                    }

                    // Maintenance row: code required, descriptions optional, joined with " - ".
                    // Code "M02" with cidessup "Spec" only gives "M02 - Spec".
                    if (!String.IsNullOrEmpty(i.codice_intervento) && !i.codice_intervento.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_manutenzione = new StringBuilder();
                        sb_manutenzione.Append(i.codice_intervento.Trim());
                        if (!String.IsNullOrEmpty(i.cidescri) && !i.cidescri.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidescri.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.cidessup) && !i.cidessup.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidessup.Trim());
                        }
                        d.Add("Manutenzione", sb_manutenzione.ToString());
                    }


                    // The date row appears whenever the value is present, with no range check.
                    if (i.data_manutenzione.HasValue)
                    {
                        d.Add("Data manutenzione", i.data_manutenzione.Value.ToString());
                    }

                    // Stato finale appears only for the exact codes "1" and "0".
                    if (!String.IsNullOrEmpty(i.stato_finale) && !i.stato_finale.Trim().Equals(String.Empty))
                    {
                        string stato_finale_desc = String.Empty;
                        switch (i.stato_finale)
                        {
                            case "1":
                                stato_finale_desc = "In Funzione";
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                            case "0":
                                stato_finale_desc = "Fermo";
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                        }
                    }

                    // The outcome is always shown when non-blank, mapped to Positivo for "1" or
                    // "P" and to Negativo otherwise.
                    if (!String.IsNullOrEmpty(i.esito_intervento) && !i.esito_intervento.Trim().Equals(String.Empty))
                    {
                        string esito_intervento_desc = String.Empty;
                        switch (i.esito_intervento)
                        {
                            case "1":
                                esito_intervento_desc = "Positivo";
                                break;
                            case "P":
                                esito_intervento_desc = "Positivo";
                                break;
                            default:
                                esito_intervento_desc = "Negativo";
                                break;
                        }
                        d.Add("Esito intervento", esito_intervento_desc);
                    }

                    // The description is shown trimmed; the other free-text rows follow in fixed
                    // order.
                    if (!String.IsNullOrEmpty(i.descrizione_intervento) && !i.descrizione_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Descrizione intervento", i.descrizione_intervento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.difetti_riscontrati) && !i.difetti_riscontrati.Trim().Equals(String.Empty))
                    {
                        d.Add("Difetti riscontrati", i.difetti_riscontrati.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.lavoro_eseguito) && !i.lavoro_eseguito.Trim().Equals(String.Empty))
                    {
                        d.Add("Lavoro eseguito", i.lavoro_eseguito.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.note_intervento) && !i.note_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note intervento", i.note_intervento.Trim());
                    }

                    // The type row closes the free-text group before the closure slots.
                    if (!String.IsNullOrEmpty(i.tipo_intervento) && !i.tipo_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Tipo intervento", i.tipo_intervento.Trim());
                    }

                    // Closure slot 1 for LIFTA. Example: code "Z3", cc1 "Riparato", ccds1 empty
                    // gives "Z3 - Riparato".
                    if (!String.IsNullOrEmpty(i.codice_chiusura_1) && !i.codice_chiusura_1.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_1 = new StringBuilder();
                        sb_chiusura_1.Append(i.codice_chiusura_1.Trim());
                        if (!String.IsNullOrEmpty(i.cc1))
                        {
                            sb_chiusura_1.Append(" - " + i.cc1.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds1))
                        {
                            sb_chiusura_1.Append(" - " + i.ccds1.Trim());
                        }
                        d.Add("Codice Chiusura 1", sb_chiusura_1.ToString());
                    }

                    // Slot 2 reads only its own numbered fields.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_2) && !i.codice_chiusura_2.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_2 = new StringBuilder();
                        sb_chiusura_2.Append(i.codice_chiusura_2.Trim());
                        if (!String.IsNullOrEmpty(i.cc2))
                        {
                            sb_chiusura_2.Append(" - " + i.cc2.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds2))
                        {
                            sb_chiusura_2.Append(" - " + i.ccds2.Trim());
                        }
                        d.Add("Codice Chiusura 2", sb_chiusura_2.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_3) && !i.codice_chiusura_3.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_3 = new StringBuilder();
                        sb_chiusura_3.Append(i.codice_chiusura_3.Trim());
                        if (!String.IsNullOrEmpty(i.cc3))
                        {
                            sb_chiusura_3.Append(" - " + i.cc3.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds3))
                        {
                            sb_chiusura_3.Append(" - " + i.ccds3.Trim());
                        }
                        d.Add("Codice Chiusura 3", sb_chiusura_3.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_4) && !i.codice_chiusura_4.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_4 = new StringBuilder();
                        sb_chiusura_4.Append(i.codice_chiusura_4.Trim());
                        if (!String.IsNullOrEmpty(i.cc4))
                        {
                            sb_chiusura_4.Append(" - " + i.cc4.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds4))
                        {
                            sb_chiusura_4.Append(" - " + i.ccds4.Trim());
                        }
                        d.Add("Codice Chiusura 4", sb_chiusura_4.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_5) && !i.codice_chiusura_5.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_5 = new StringBuilder();
                        sb_chiusura_5.Append(i.codice_chiusura_5.Trim());
                        if (!String.IsNullOrEmpty(i.cc5))
                        {
                            sb_chiusura_5.Append(" - " + i.cc5.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds5))
                        {
                            sb_chiusura_5.Append(" - " + i.ccds5.Trim());
                        }
                        d.Add("Codice Chiusura 5", sb_chiusura_5.ToString());
                    }

                    // Slot 6, built like the rest.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_6) && !i.codice_chiusura_6.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_6 = new StringBuilder();
                        sb_chiusura_6.Append(i.codice_chiusura_6.Trim());
                        if (!String.IsNullOrEmpty(i.cc6))
                        {
                            sb_chiusura_6.Append(" - " + i.cc6.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds6))
                        {
                            sb_chiusura_6.Append(" - " + i.ccds6.Trim());
                        }
                        d.Add("Codice Chiusura 6", sb_chiusura_6.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_7) && !i.codice_chiusura_7.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_7 = new StringBuilder();
                        sb_chiusura_7.Append(i.codice_chiusura_7.Trim());
                        if (!String.IsNullOrEmpty(i.cc7))
                        {
                            sb_chiusura_7.Append(" - " + i.cc7.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds7))
                        {
                            sb_chiusura_7.Append(" - " + i.ccds7.Trim());
                        }
                        d.Add("Codice Chiusura 7", sb_chiusura_7.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_8) && !i.codice_chiusura_8.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_8 = new StringBuilder();
                        sb_chiusura_8.Append(i.codice_chiusura_8.Trim());
                        if (!String.IsNullOrEmpty(i.cc8))
                        {
                            sb_chiusura_8.Append(" - " + i.cc8.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds8))
                        {
                            sb_chiusura_8.Append(" - " + i.ccds8.Trim());
                        }
                        d.Add("Codice Chiusura 8", sb_chiusura_8.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_9) && !i.codice_chiusura_9.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_9 = new StringBuilder();
                        sb_chiusura_9.Append(i.codice_chiusura_9.Trim());
                        if (!String.IsNullOrEmpty(i.cc9))
                        {
                            sb_chiusura_9.Append(" - " + i.cc9.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds9))
                        {
                            sb_chiusura_9.Append(" - " + i.ccds9.Trim());
                        }
                        d.Add("Codice Chiusura 9", sb_chiusura_9.ToString());
                    }

                    // Slot 10, the final closure slot.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_10) && !i.codice_chiusura_10.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_10 = new StringBuilder();
                        sb_chiusura_10.Append(i.codice_chiusura_10.Trim());
                        if (!String.IsNullOrEmpty(i.cc10))
                        {
                            sb_chiusura_10.Append(" - " + i.cc10.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds10))
                        {
                            sb_chiusura_10.Append(" - " + i.ccds10.Trim());
                        }
                        d.Add("Codice Chiusura 10", sb_chiusura_10.ToString());
                    }

                    // Signature row, trimmed.
                    if (!String.IsNullOrEmpty(i.firma) && !i.firma.Trim().Equals(String.Empty))
                    {
                        d.Add("Firma", i.firma.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.ser_buono) && !i.ser_buono.Trim().Equals(String.Empty))
                    {
                        d.Add("N° buono", i.ser_buono.Trim());
                    }

                    // Report serial row, trimmed, shown only when non-blank.
                    if (!String.IsNullOrEmpty(i.seriale_rapportino) && !i.seriale_rapportino.Trim().Equals(String.Empty))
                    {
                        d.Add("Seriale rapportino", i.seriale_rapportino.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.pagamento) && !i.pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Pagamento", i.pagamento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.note_pagamento) && !i.note_pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note pagamento", i.note_pagamento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.codice_impianto) && !i.codice_impianto.Trim().Equals(String.Empty))
                    {
                        d.Add("Cod. impianto", i.codice_impianto.Trim());
                    }

                    // Address row for LIFTA, same parts and order as the other full branches.
                    if (!String.IsNullOrEmpty(i.indirizzo) && !i.indirizzo.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_indirizzo = new StringBuilder();
                        string indirizzo_tipo = (String.IsNullOrEmpty(i.indirizzo_tipo) ? String.Empty : i.indirizzo_tipo.Trim());
                        string indirizzo = (String.IsNullOrEmpty(i.indirizzo) ? String.Empty : i.indirizzo.Trim());
                        string indirizzo_num = String.Empty;
                        if (i.indirizzo_num.HasValue)
                        {
                            if (i.indirizzo_num.Value > 0)
                            {
                                indirizzo_num = i.indirizzo_num.ToString().Trim();
                            }
                        }
                        string indirizzo_num2 = (String.IsNullOrEmpty(i.indirizzo_num2) ? String.Empty : i.indirizzo_num2.Trim());
                        string indirizzo_scala = (String.IsNullOrEmpty(i.indirizzo_scala) ? String.Empty : i.indirizzo_scala.Trim());

                        if (!String.IsNullOrEmpty(indirizzo_tipo))
                        {
                            sb_indirizzo.Append(indirizzo_tipo);
                        }

                        if (!String.IsNullOrEmpty(indirizzo))
                        {
                            sb_indirizzo.Append(" " + indirizzo);
                        }

                        // The number part appears only for a house number above zero.
                        if (!String.IsNullOrEmpty(indirizzo_num))
                        {
                            sb_indirizzo.Append(" ," + indirizzo_num);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_num2))
                        {
                            sb_indirizzo.Append(" Int: " + indirizzo_num2);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_scala))
                        {
                            sb_indirizzo.Append(" Scala: " + indirizzo_scala);
                        }

                        d.Add("Indirizzo imp", sb_indirizzo.ToString());
                    }

                    // Company row, added without trimming.
                    if (!String.IsNullOrEmpty(i.azienda_tecnico) && !i.azienda_tecnico.Trim().Equals(String.Empty))
                    {
                        d.Add("Azienda", i.azienda_tecnico);
                    }

                    // "S" gives SI; any other non-blank value gives NO.
                    if (!String.IsNullOrEmpty(i.generato) && !i.generato.Trim().Equals(String.Empty))
                    {
                        String generato_desc = String.Empty;
                        switch (i.generato)
                        {
                            case "S":
                                generato_desc = "SI";
                                break;
                            default:
                                generato_desc = "NO";
                                break;
                        }

                        d.Add("Rapportino importato", generato_desc);
                    }

                    // Hours row; a stored 0 is hidden.
                    if (i.ore_lavoro.HasValue)
                    {
                        if (i.ore_lavoro.Value > 0)
                        {
                            d.Add("Ore lavoro", i.ore_lavoro.Value.ToString());
                        }
                    }

                    if (i.spese_viaggio.HasValue)
                    {
                        if (i.spese_viaggio.Value > 0)
                        {
                            d.Add("Spese viaggio", i.spese_viaggio.Value.ToString());
                        }
                    }

                    if (i.materiale.HasValue)
                    {
                        if (i.materiale.Value > 0)
                        {
                            d.Add("Materiale", i.materiale.Value.ToString());
                        }
                    }

                    // Advance payment row, positive values only.
                    if (i.anticipo.HasValue)
                    {
                        if (i.anticipo.Value > 0)
                        {
                            d.Add("Anticipo", i.anticipo.Value.ToString());
                        }
                    }

                    if (i.manodopera.HasValue)
                    {
                        if (i.manodopera.Value > 0)
                        {
                            d.Add("Manodopera", i.manodopera.Value.ToString());
                        }
                    }

                    if (i.diritto_chiamata.HasValue)
                    {
                        if (i.diritto_chiamata.Value > 0)
                        {
                            d.Add("Diritto chiamata", i.diritto_chiamata.Value.ToString());
                        }
                    }

                    // Total row, hidden when zero or below.
                    if (i.totale.HasValue)
                    {
                        if (i.totale.Value > 0)
                        {
                            d.Add("Totale", i.totale.Value.ToString());
                        }
                    }

                    // Ends the LIFTA list.
                    break;
                // Same full list as LORMEDEX, in the same order.
                case "CALVEBEX":

                    // CALVEBEX runs the same full list; labels and order match LORMEDEX.
                    if (!String.IsNullOrEmpty(i.codice_segnalazione) && !i.codice_segnalazione.Trim().Equals(String.Empty))
                    {
                        d.Add("Codice segnalazione", i.codice_segnalazione.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.seriale_chiamata) && !i.seriale_chiamata.Trim().Equals(String.Empty))
                    {
                        d.Add("N° Chiamata", i.seriale_chiamata.Trim());
                    }

                    // The maintenance text is built only when codice_intervento is non-blank.
                    if (!String.IsNullOrEmpty(i.codice_intervento) && !i.codice_intervento.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_manutenzione = new StringBuilder();
                        sb_manutenzione.Append(i.codice_intervento.Trim());
                        if (!String.IsNullOrEmpty(i.cidescri) && !i.cidescri.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidescri.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.cidessup) && !i.cidessup.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidessup.Trim());
                        }
                        d.Add("Manutenzione", sb_manutenzione.ToString());
                    }


                    // Date row, shown for any present value.
                    if (i.data_manutenzione.HasValue)
                    {
                        d.Add("Data manutenzione", i.data_manutenzione.Value.ToString());
                    }

                    // No row unless the code is exactly "1" or "0".
                    if (!String.IsNullOrEmpty(i.stato_finale) && !i.stato_finale.Trim().Equals(String.Empty))
                    {
                        string stato_finale_desc = String.Empty;
                        switch (i.stato_finale)
                        {
                            case "1":
                                stato_finale_desc = "In Funzione";
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                            case "0":
                                stato_finale_desc = "Fermo";
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                        }
                    }

                    // Outcome row: "1" or "P" give Positivo, every other non-blank code gives
                    // Negativo.
                    if (!String.IsNullOrEmpty(i.esito_intervento) && !i.esito_intervento.Trim().Equals(String.Empty))
                    {
                        string esito_intervento_desc = String.Empty;
                        switch (i.esito_intervento)
                        {
                            case "1":
                                esito_intervento_desc = "Positivo";
                                break;
                            case "P":
                                esito_intervento_desc = "Positivo";
                                break;
                            default:
                                esito_intervento_desc = "Negativo";
                                break;
                        }
                        d.Add("Esito intervento", esito_intervento_desc);
                    }

                    if (!String.IsNullOrEmpty(i.descrizione_intervento) && !i.descrizione_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Descrizione intervento", i.descrizione_intervento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.difetti_riscontrati) && !i.difetti_riscontrati.Trim().Equals(String.Empty))
                    {
                        d.Add("Difetti riscontrati", i.difetti_riscontrati.Trim());
                    }

                    // Work done row, trimmed.
                    if (!String.IsNullOrEmpty(i.lavoro_eseguito) && !i.lavoro_eseguito.Trim().Equals(String.Empty))
                    {
                        d.Add("Lavoro eseguito", i.lavoro_eseguito.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.note_intervento) && !i.note_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note intervento", i.note_intervento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.tipo_intervento) && !i.tipo_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Tipo intervento", i.tipo_intervento.Trim());
                    }

                    // Closure slot 1 for CALVEBEX: code needed; the cc and ccds extras are
                    // optional and trimmed.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_1) && !i.codice_chiusura_1.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_1 = new StringBuilder();
                        sb_chiusura_1.Append(i.codice_chiusura_1.Trim());
                        if (!String.IsNullOrEmpty(i.cc1))
                        {
                            sb_chiusura_1.Append(" - " + i.cc1.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds1))
                        {
                            sb_chiusura_1.Append(" - " + i.ccds1.Trim());
                        }
                        d.Add("Codice Chiusura 1", sb_chiusura_1.ToString());
                    }

                    // Slot 2, same pattern.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_2) && !i.codice_chiusura_2.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_2 = new StringBuilder();
                        sb_chiusura_2.Append(i.codice_chiusura_2.Trim());
                        if (!String.IsNullOrEmpty(i.cc2))
                        {
                            sb_chiusura_2.Append(" - " + i.cc2.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds2))
                        {
                            sb_chiusura_2.Append(" - " + i.ccds2.Trim());
                        }
                        d.Add("Codice Chiusura 2", sb_chiusura_2.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_3) && !i.codice_chiusura_3.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_3 = new StringBuilder();
                        sb_chiusura_3.Append(i.codice_chiusura_3.Trim());
                        if (!String.IsNullOrEmpty(i.cc3))
                        {
                            sb_chiusura_3.Append(" - " + i.cc3.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds3))
                        {
                            sb_chiusura_3.Append(" - " + i.ccds3.Trim());
                        }
                        d.Add("Codice Chiusura 3", sb_chiusura_3.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_4) && !i.codice_chiusura_4.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_4 = new StringBuilder();
                        sb_chiusura_4.Append(i.codice_chiusura_4.Trim());
                        if (!String.IsNullOrEmpty(i.cc4))
                        {
                            sb_chiusura_4.Append(" - " + i.cc4.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds4))
                        {
                            sb_chiusura_4.Append(" - " + i.ccds4.Trim());
                        }
                        d.Add("Codice Chiusura 4", sb_chiusura_4.ToString());
                    }

                    // Slot 5, same pattern.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_5) && !i.codice_chiusura_5.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_5 = new StringBuilder();
                        sb_chiusura_5.Append(i.codice_chiusura_5.Trim());
                        if (!String.IsNullOrEmpty(i.cc5))
                        {
                            sb_chiusura_5.Append(" - " + i.cc5.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds5))
                        {
                            sb_chiusura_5.Append(" - " + i.ccds5.Trim());
                        }
                        d.Add("Codice Chiusura 5", sb_chiusura_5.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_6) && !i.codice_chiusura_6.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_6 = new StringBuilder();
                        sb_chiusura_6.Append(i.codice_chiusura_6.Trim());
                        if (!String.IsNullOrEmpty(i.cc6))
                        {
                            sb_chiusura_6.Append(" - " + i.cc6.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds6))
                        {
                            sb_chiusura_6.Append(" - " + i.ccds6.Trim());
                        }
                        d.Add("Codice Chiusura 6", sb_chiusura_6.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_7) && !i.codice_chiusura_7.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_7 = new StringBuilder();
                        sb_chiusura_7.Append(i.codice_chiusura_7.Trim());
                        if (!String.IsNullOrEmpty(i.cc7))
                        {
                            sb_chiusura_7.Append(" - " + i.cc7.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds7))
                        {
                            sb_chiusura_7.Append(" - " + i.ccds7.Trim());
                        }
                        d.Add("Codice Chiusura 7", sb_chiusura_7.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_8) && !i.codice_chiusura_8.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_8 = new StringBuilder();
                        sb_chiusura_8.Append(i.codice_chiusura_8.Trim());
                        if (!String.IsNullOrEmpty(i.cc8))
                        {
                            sb_chiusura_8.Append(" - " + i.cc8.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds8))
                        {
                            sb_chiusura_8.Append(" - " + i.ccds8.Trim());
                        }
                        d.Add("Codice Chiusura 8", sb_chiusura_8.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_9) && !i.codice_chiusura_9.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_9 = new StringBuilder();
                        sb_chiusura_9.Append(i.codice_chiusura_9.Trim());
                        if (!String.IsNullOrEmpty(i.cc9))
                        {
                            sb_chiusura_9.Append(" - " + i.cc9.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds9))
                        {
                            sb_chiusura_9.Append(" - " + i.ccds9.Trim());
                        }
                        d.Add("Codice Chiusura 9", sb_chiusura_9.ToString());
                    }

                    // Slot 10, the last.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_10) && !i.codice_chiusura_10.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_10 = new StringBuilder();
                        sb_chiusura_10.Append(i.codice_chiusura_10.Trim());
                        if (!String.IsNullOrEmpty(i.cc10))
                        {
                            sb_chiusura_10.Append(" - " + i.cc10.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds10))
                        {
                            sb_chiusura_10.Append(" - " + i.ccds10.Trim());
                        }
                        d.Add("Codice Chiusura 10", sb_chiusura_10.ToString());
                    }

                    // Signature row, trimmed.
                    if (!String.IsNullOrEmpty(i.firma) && !i.firma.Trim().Equals(String.Empty))
                    {
                        d.Add("Firma", i.firma.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.ser_buono) && !i.ser_buono.Trim().Equals(String.Empty))
                    {
                        d.Add("N° buono", i.ser_buono.Trim());
                    }

                    // Report serial row.
                    if (!String.IsNullOrEmpty(i.seriale_rapportino) && !i.seriale_rapportino.Trim().Equals(String.Empty))
                    {
                        d.Add("Seriale rapportino", i.seriale_rapportino.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.pagamento) && !i.pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Pagamento", i.pagamento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.note_pagamento) && !i.note_pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note pagamento", i.note_pagamento.Trim());
                    }

                    // Plant code row, trimmed.
                    if (!String.IsNullOrEmpty(i.codice_impianto) && !i.codice_impianto.Trim().Equals(String.Empty))
                    {
                        d.Add("Cod. impianto", i.codice_impianto.Trim());
                    }

                    // The row exists only with a non-blank street; the parts are joined as in the
                    // LORMEDEX example.
                    if (!String.IsNullOrEmpty(i.indirizzo) && !i.indirizzo.Trim().Equals(String.Empty))
                    {
                        // The builder starts empty; with no type the address opens with the space
                        // that precedes the street.
                        StringBuilder sb_indirizzo = new StringBuilder();
                        string indirizzo_tipo = (String.IsNullOrEmpty(i.indirizzo_tipo) ? String.Empty : i.indirizzo_tipo.Trim());
                        string indirizzo = (String.IsNullOrEmpty(i.indirizzo) ? String.Empty : i.indirizzo.Trim());
                        string indirizzo_num = String.Empty;
                        if (i.indirizzo_num.HasValue)
                        {
                            if (i.indirizzo_num.Value > 0)
                            {
                                indirizzo_num = i.indirizzo_num.ToString().Trim();
                            }
                        }
                        string indirizzo_num2 = (String.IsNullOrEmpty(i.indirizzo_num2) ? String.Empty : i.indirizzo_num2.Trim());
                        string indirizzo_scala = (String.IsNullOrEmpty(i.indirizzo_scala) ? String.Empty : i.indirizzo_scala.Trim());

                        if (!String.IsNullOrEmpty(indirizzo_tipo))
                        {
                            sb_indirizzo.Append(indirizzo_tipo);
                        }

                        if (!String.IsNullOrEmpty(indirizzo))
                        {
                            sb_indirizzo.Append(" " + indirizzo);
                        }

                        // The number is appended after " ," only when it was set above, that is
                        // when it is above zero.
                        if (!String.IsNullOrEmpty(indirizzo_num))
                        {
                            sb_indirizzo.Append(" ," + indirizzo_num);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_num2))
                        {
                            sb_indirizzo.Append(" Int: " + indirizzo_num2);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_scala))
                        {
                            sb_indirizzo.Append(" Scala: " + indirizzo_scala);
                        }

                        d.Add("Indirizzo imp", sb_indirizzo.ToString());
                    }

                    // Company row, untrimmed.
                    if (!String.IsNullOrEmpty(i.azienda_tecnico) && !i.azienda_tecnico.Trim().Equals(String.Empty))
                    {
                        d.Add("Azienda", i.azienda_tecnico);
                    }

                    // Import flag row, SI only for exactly "S".
                    if (!String.IsNullOrEmpty(i.generato) && !i.generato.Trim().Equals(String.Empty))
                    {
                        String generato_desc = String.Empty;
                        switch (i.generato)
                        {
                            case "S":
                                generato_desc = "SI";
                                break;
                            default:
                                generato_desc = "NO";
                                break;
                        }

                        d.Add("Rapportino importato", generato_desc);
                    }

                    // Hours row, positive only.
                    if (i.ore_lavoro.HasValue)
                    {
                        if (i.ore_lavoro.Value > 0)
                        {
                            d.Add("Ore lavoro", i.ore_lavoro.Value.ToString());
                        }
                    }

                    if (i.spese_viaggio.HasValue)
                    {
                        if (i.spese_viaggio.Value > 0)
                        {
                            d.Add("Spese viaggio", i.spese_viaggio.Value.ToString());
                        }
                    }

                    if (i.materiale.HasValue)
                    {
                        if (i.materiale.Value > 0)
                        {
                            d.Add("Materiale", i.materiale.Value.ToString());
                        }
                    }

                    if (i.anticipo.HasValue)
                    {
                        if (i.anticipo.Value > 0)
                        {
                            d.Add("Anticipo", i.anticipo.Value.ToString());
                        }
                    }

                    // Labour cost row, positive only.
                    if (i.manodopera.HasValue)
                    {
                        if (i.manodopera.Value > 0)
                        {
                            d.Add("Manodopera", i.manodopera.Value.ToString());
                        }
                    }

                    if (i.diritto_chiamata.HasValue)
                    {
                        if (i.diritto_chiamata.Value > 0)
                        {
                            d.Add("Diritto chiamata", i.diritto_chiamata.Value.ToString());
                        }
                    }

                    if (i.totale.HasValue)
                    {
                        if (i.totale.Value > 0)
                        {
                            d.Add("Totale", i.totale.Value.ToString());
                        }
                    }

                    // Ends the CALVEBEX list.
                    break;
                // Same full list as LORMEDEX, with identical labels.
                case "LABSE":

                    // LABSE runs the same full list in the same order.
                    if (!String.IsNullOrEmpty(i.codice_segnalazione) && !i.codice_segnalazione.Trim().Equals(String.Empty))
                    {
                        d.Add("Codice segnalazione", i.codice_segnalazione.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.seriale_chiamata) && !i.seriale_chiamata.Trim().Equals(String.Empty))
                    {
                        d.Add("N° Chiamata", i.seriale_chiamata.Trim());
                    }

                    // Maintenance row: codice_intervento, then the non-blank descriptions, joined
                    // with " - ".
                    if (!String.IsNullOrEmpty(i.codice_intervento) && !i.codice_intervento.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_manutenzione = new StringBuilder();
                        sb_manutenzione.Append(i.codice_intervento.Trim());
                        if (!String.IsNullOrEmpty(i.cidescri) && !i.cidescri.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidescri.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.cidessup) && !i.cidessup.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidessup.Trim());
                        }
                        d.Add("Manutenzione", sb_manutenzione.ToString());
                    }


                    // Date row for any present value.
                    if (i.data_manutenzione.HasValue)
                    {
                        d.Add("Data manutenzione", i.data_manutenzione.Value.ToString());
                    }

                    // Stato finale only for "1" (In Funzione) or "0" (Fermo).
                    if (!String.IsNullOrEmpty(i.stato_finale) && !i.stato_finale.Trim().Equals(String.Empty))
                    {
                        string stato_finale_desc = String.Empty;
                        switch (i.stato_finale)
                        {
                            case "1":
                                stato_finale_desc = "In Funzione";
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                            case "0":
                                stato_finale_desc = "Fermo";
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                        }
                    }

                    // Outcome row for any non-blank code; only "1" and "P" count as positive.
                    if (!String.IsNullOrEmpty(i.esito_intervento) && !i.esito_intervento.Trim().Equals(String.Empty))
                    {
                        string esito_intervento_desc = String.Empty;
                        switch (i.esito_intervento)
                        {
                            case "1":
                                esito_intervento_desc = "Positivo";
                                break;
                            case "P":
                                esito_intervento_desc = "Positivo";
                                break;
                            default:
                                esito_intervento_desc = "Negativo";
                                break;
                        }
                        d.Add("Esito intervento", esito_intervento_desc);
                    }

                    // Description row, trimmed.
                    if (!String.IsNullOrEmpty(i.descrizione_intervento) && !i.descrizione_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Descrizione intervento", i.descrizione_intervento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.difetti_riscontrati) && !i.difetti_riscontrati.Trim().Equals(String.Empty))
                    {
                        d.Add("Difetti riscontrati", i.difetti_riscontrati.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.lavoro_eseguito) && !i.lavoro_eseguito.Trim().Equals(String.Empty))
                    {
                        d.Add("Lavoro eseguito", i.lavoro_eseguito.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.note_intervento) && !i.note_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note intervento", i.note_intervento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.tipo_intervento) && !i.tipo_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Tipo intervento", i.tipo_intervento.Trim());
                    }

                    // Closure slot 1 for LABSE, same rule as the other full branches.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_1) && !i.codice_chiusura_1.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_1 = new StringBuilder();
                        sb_chiusura_1.Append(i.codice_chiusura_1.Trim());
                        if (!String.IsNullOrEmpty(i.cc1))
                        {
                            sb_chiusura_1.Append(" - " + i.cc1.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds1))
                        {
                            sb_chiusura_1.Append(" - " + i.ccds1.Trim());
                        }
                        d.Add("Codice Chiusura 1", sb_chiusura_1.ToString());
                    }

                    // Slot 2, same pattern.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_2) && !i.codice_chiusura_2.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_2 = new StringBuilder();
                        sb_chiusura_2.Append(i.codice_chiusura_2.Trim());
                        if (!String.IsNullOrEmpty(i.cc2))
                        {
                            sb_chiusura_2.Append(" - " + i.cc2.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds2))
                        {
                            sb_chiusura_2.Append(" - " + i.ccds2.Trim());
                        }
                        d.Add("Codice Chiusura 2", sb_chiusura_2.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_3) && !i.codice_chiusura_3.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_3 = new StringBuilder();
                        sb_chiusura_3.Append(i.codice_chiusura_3.Trim());
                        if (!String.IsNullOrEmpty(i.cc3))
                        {
                            sb_chiusura_3.Append(" - " + i.cc3.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds3))
                        {
                            sb_chiusura_3.Append(" - " + i.ccds3.Trim());
                        }
                        d.Add("Codice Chiusura 3", sb_chiusura_3.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_4) && !i.codice_chiusura_4.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_4 = new StringBuilder();
                        sb_chiusura_4.Append(i.codice_chiusura_4.Trim());
                        if (!String.IsNullOrEmpty(i.cc4))
                        {
                            sb_chiusura_4.Append(" - " + i.cc4.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds4))
                        {
                            sb_chiusura_4.Append(" - " + i.ccds4.Trim());
                        }
                        d.Add("Codice Chiusura 4", sb_chiusura_4.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_5) && !i.codice_chiusura_5.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_5 = new StringBuilder();
                        sb_chiusura_5.Append(i.codice_chiusura_5.Trim());
                        if (!String.IsNullOrEmpty(i.cc5))
                        {
                            sb_chiusura_5.Append(" - " + i.cc5.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds5))
                        {
                            sb_chiusura_5.Append(" - " + i.ccds5.Trim());
                        }
                        d.Add("Codice Chiusura 5", sb_chiusura_5.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_6) && !i.codice_chiusura_6.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_6 = new StringBuilder();
                        sb_chiusura_6.Append(i.codice_chiusura_6.Trim());
                        if (!String.IsNullOrEmpty(i.cc6))
                        {
                            sb_chiusura_6.Append(" - " + i.cc6.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds6))
                        {
                            sb_chiusura_6.Append(" - " + i.ccds6.Trim());
                        }
                        d.Add("Codice Chiusura 6", sb_chiusura_6.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_7) && !i.codice_chiusura_7.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_7 = new StringBuilder();
                        sb_chiusura_7.Append(i.codice_chiusura_7.Trim());
                        if (!String.IsNullOrEmpty(i.cc7))
                        {
                            sb_chiusura_7.Append(" - " + i.cc7.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds7))
                        {
                            sb_chiusura_7.Append(" - " + i.ccds7.Trim());
                        }
                        d.Add("Codice Chiusura 7", sb_chiusura_7.ToString());
                    }

                    // Slot 8, same pattern.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_8) && !i.codice_chiusura_8.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_8 = new StringBuilder();
                        sb_chiusura_8.Append(i.codice_chiusura_8.Trim());
                        if (!String.IsNullOrEmpty(i.cc8))
                        {
                            sb_chiusura_8.Append(" - " + i.cc8.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds8))
                        {
                            sb_chiusura_8.Append(" - " + i.ccds8.Trim());
                        }
                        d.Add("Codice Chiusura 8", sb_chiusura_8.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_9) && !i.codice_chiusura_9.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_9 = new StringBuilder();
                        sb_chiusura_9.Append(i.codice_chiusura_9.Trim());
                        if (!String.IsNullOrEmpty(i.cc9))
                        {
                            sb_chiusura_9.Append(" - " + i.cc9.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds9))
                        {
                            sb_chiusura_9.Append(" - " + i.ccds9.Trim());
                        }
                        d.Add("Codice Chiusura 9", sb_chiusura_9.ToString());
                    }

                    // Slot 10, the last.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_10) && !i.codice_chiusura_10.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_10 = new StringBuilder();
                        sb_chiusura_10.Append(i.codice_chiusura_10.Trim());
                        if (!String.IsNullOrEmpty(i.cc10))
                        {
                            sb_chiusura_10.Append(" - " + i.cc10.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds10))
                        {
                            sb_chiusura_10.Append(" - " + i.ccds10.Trim());
                        }
                        d.Add("Codice Chiusura 10", sb_chiusura_10.ToString());
                    }

                    // Signature row, trimmed.
                    if (!String.IsNullOrEmpty(i.firma) && !i.firma.Trim().Equals(String.Empty))
                    {
                        d.Add("Firma", i.firma.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.ser_buono) && !i.ser_buono.Trim().Equals(String.Empty))
                    {
                        d.Add("N° buono", i.ser_buono.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.seriale_rapportino) && !i.seriale_rapportino.Trim().Equals(String.Empty))
                    {
                        d.Add("Seriale rapportino", i.seriale_rapportino.Trim());
                    }

                    // Payment row.
                    if (!String.IsNullOrEmpty(i.pagamento) && !i.pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Pagamento", i.pagamento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.note_pagamento) && !i.note_pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note pagamento", i.note_pagamento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.codice_impianto) && !i.codice_impianto.Trim().Equals(String.Empty))
                    {
                        d.Add("Cod. impianto", i.codice_impianto.Trim());
                    }

                    // Address row, needs a non-blank street.
                    if (!String.IsNullOrEmpty(i.indirizzo) && !i.indirizzo.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_indirizzo = new StringBuilder();
                        string indirizzo_tipo = (String.IsNullOrEmpty(i.indirizzo_tipo) ? String.Empty : i.indirizzo_tipo.Trim());
                        string indirizzo = (String.IsNullOrEmpty(i.indirizzo) ? String.Empty : i.indirizzo.Trim());
                        string indirizzo_num = String.Empty;
                        if (i.indirizzo_num.HasValue)
                        {
                            if (i.indirizzo_num.Value > 0)
                            {
                                indirizzo_num = i.indirizzo_num.ToString().Trim();
                            }
                        }
                        string indirizzo_num2 = (String.IsNullOrEmpty(i.indirizzo_num2) ? String.Empty : i.indirizzo_num2.Trim());
                        string indirizzo_scala = (String.IsNullOrEmpty(i.indirizzo_scala) ? String.Empty : i.indirizzo_scala.Trim());

                        if (!String.IsNullOrEmpty(indirizzo_tipo))
                        {
                            sb_indirizzo.Append(indirizzo_tipo);
                        }

                        if (!String.IsNullOrEmpty(indirizzo))
                        {
                            sb_indirizzo.Append(" " + indirizzo);
                        }

                        // The number is shown only when above zero; 0 is treated like a missing
                        // number.
                        if (!String.IsNullOrEmpty(indirizzo_num))
                        {
                            sb_indirizzo.Append(" ," + indirizzo_num);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_num2))
                        {
                            sb_indirizzo.Append(" Int: " + indirizzo_num2);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_scala))
                        {
                            sb_indirizzo.Append(" Scala: " + indirizzo_scala);
                        }

                        d.Add("Indirizzo imp", sb_indirizzo.ToString());
                    }

                    // Company row, untrimmed.
                    if (!String.IsNullOrEmpty(i.azienda_tecnico) && !i.azienda_tecnico.Trim().Equals(String.Empty))
                    {
                        d.Add("Azienda", i.azienda_tecnico);
                    }

                    // Import flag row.
                    if (!String.IsNullOrEmpty(i.generato) && !i.generato.Trim().Equals(String.Empty))
                    {
                        String generato_desc = String.Empty;
                        switch (i.generato)
                        {
                            case "S":
                                generato_desc = "SI";
                                break;
                            default:
                                generato_desc = "NO";
                                break;
                        }

                        d.Add("Rapportino importato", generato_desc);
                    }

                    // Hours row, positive only.
                    if (i.ore_lavoro.HasValue)
                    {
                        if (i.ore_lavoro.Value > 0)
                        {
                            d.Add("Ore lavoro", i.ore_lavoro.Value.ToString());
                        }
                    }

                    if (i.spese_viaggio.HasValue)
                    {
                        if (i.spese_viaggio.Value > 0)
                        {
                            d.Add("Spese viaggio", i.spese_viaggio.Value.ToString());
                        }
                    }

                    if (i.materiale.HasValue)
                    {
                        if (i.materiale.Value > 0)
                        {
                            d.Add("Materiale", i.materiale.Value.ToString());
                        }
                    }

                    if (i.anticipo.HasValue)
                    {
                        if (i.anticipo.Value > 0)
                        {
                            d.Add("Anticipo", i.anticipo.Value.ToString());
                        }
                    }

                    if (i.manodopera.HasValue)
                    {
                        if (i.manodopera.Value > 0)
                        {
                            d.Add("Manodopera", i.manodopera.Value.ToString());
                        }
                    }

                    if (i.diritto_chiamata.HasValue)
                    {
                        if (i.diritto_chiamata.Value > 0)
                        {
                            d.Add("Diritto chiamata", i.diritto_chiamata.Value.ToString());
                        }
                    }

                    // Total row, positive only.
                    if (i.totale.HasValue)
                    {
                        if (i.totale.Value > 0)
                        {
                            d.Add("Totale", i.totale.Value.ToString());
                        }
                    }

                    // Ends the LABSE list.
                    break;
                // Same full list as LORMEDEX. Keep it identical to the other five full branches.
                case "DISCO":

                    // DISCO is the sixth of the seven full branches and builds the same labels.
                    if (!String.IsNullOrEmpty(i.codice_segnalazione) && !i.codice_segnalazione.Trim().Equals(String.Empty))
                    {
                        d.Add("Codice segnalazione", i.codice_segnalazione.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.seriale_chiamata) && !i.seriale_chiamata.Trim().Equals(String.Empty))
                    {
                        d.Add("N° Chiamata", i.seriale_chiamata.Trim());
                    }

                    // Maintenance row, built only from a non-blank codice_intervento.
                    if (!String.IsNullOrEmpty(i.codice_intervento) && !i.codice_intervento.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_manutenzione = new StringBuilder();
                        sb_manutenzione.Append(i.codice_intervento.Trim());
                        if (!String.IsNullOrEmpty(i.cidescri) && !i.cidescri.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidescri.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.cidessup) && !i.cidessup.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidessup.Trim());
                        }
                        d.Add("Manutenzione", sb_manutenzione.ToString());
                    }


                    // Date row for any present value.
                    if (i.data_manutenzione.HasValue)
                    {
                        d.Add("Data manutenzione", i.data_manutenzione.Value.ToString());
                    }

                    // Only "1" and "0" make a Stato finale row.
                    if (!String.IsNullOrEmpty(i.stato_finale) && !i.stato_finale.Trim().Equals(String.Empty))
                    {
                        string stato_finale_desc = String.Empty;
                        switch (i.stato_finale)
                        {
                            case "1":
                                stato_finale_desc = "In Funzione";
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                            case "0":
                                stato_finale_desc = "Fermo";
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                        }
                    }

                    // Non-blank outcome codes always give a row, positive only for "1" or "P".
                    if (!String.IsNullOrEmpty(i.esito_intervento) && !i.esito_intervento.Trim().Equals(String.Empty))
                    {
                        string esito_intervento_desc = String.Empty;
                        switch (i.esito_intervento)
                        {
                            case "1":
                                esito_intervento_desc = "Positivo";
                                break;
                            case "P":
                                esito_intervento_desc = "Positivo";
                                break;
                            default:
                                esito_intervento_desc = "Negativo";
                                break;
                        }
                        d.Add("Esito intervento", esito_intervento_desc);
                    }

                    // Description row, trimmed.
                    if (!String.IsNullOrEmpty(i.descrizione_intervento) && !i.descrizione_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Descrizione intervento", i.descrizione_intervento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.difetti_riscontrati) && !i.difetti_riscontrati.Trim().Equals(String.Empty))
                    {
                        d.Add("Difetti riscontrati", i.difetti_riscontrati.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.lavoro_eseguito) && !i.lavoro_eseguito.Trim().Equals(String.Empty))
                    {
                        d.Add("Lavoro eseguito", i.lavoro_eseguito.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.note_intervento) && !i.note_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note intervento", i.note_intervento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.tipo_intervento) && !i.tipo_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Tipo intervento", i.tipo_intervento.Trim());
                    }

                    // Closure slot 1 for DISCO; extras joined with " - ".
                    if (!String.IsNullOrEmpty(i.codice_chiusura_1) && !i.codice_chiusura_1.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_1 = new StringBuilder();
                        sb_chiusura_1.Append(i.codice_chiusura_1.Trim());
                        if (!String.IsNullOrEmpty(i.cc1))
                        {
                            sb_chiusura_1.Append(" - " + i.cc1.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds1))
                        {
                            sb_chiusura_1.Append(" - " + i.ccds1.Trim());
                        }
                        d.Add("Codice Chiusura 1", sb_chiusura_1.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_2) && !i.codice_chiusura_2.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_2 = new StringBuilder();
                        sb_chiusura_2.Append(i.codice_chiusura_2.Trim());
                        if (!String.IsNullOrEmpty(i.cc2))
                        {
                            sb_chiusura_2.Append(" - " + i.cc2.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds2))
                        {
                            sb_chiusura_2.Append(" - " + i.ccds2.Trim());
                        }
                        d.Add("Codice Chiusura 2", sb_chiusura_2.ToString());
                    }

                    // Slot 3, same pattern.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_3) && !i.codice_chiusura_3.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_3 = new StringBuilder();
                        sb_chiusura_3.Append(i.codice_chiusura_3.Trim());
                        if (!String.IsNullOrEmpty(i.cc3))
                        {
                            sb_chiusura_3.Append(" - " + i.cc3.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds3))
                        {
                            sb_chiusura_3.Append(" - " + i.ccds3.Trim());
                        }
                        d.Add("Codice Chiusura 3", sb_chiusura_3.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_4) && !i.codice_chiusura_4.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_4 = new StringBuilder();
                        sb_chiusura_4.Append(i.codice_chiusura_4.Trim());
                        if (!String.IsNullOrEmpty(i.cc4))
                        {
                            sb_chiusura_4.Append(" - " + i.cc4.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds4))
                        {
                            sb_chiusura_4.Append(" - " + i.ccds4.Trim());
                        }
                        d.Add("Codice Chiusura 4", sb_chiusura_4.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_5) && !i.codice_chiusura_5.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_5 = new StringBuilder();
                        sb_chiusura_5.Append(i.codice_chiusura_5.Trim());
                        if (!String.IsNullOrEmpty(i.cc5))
                        {
                            sb_chiusura_5.Append(" - " + i.cc5.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds5))
                        {
                            sb_chiusura_5.Append(" - " + i.ccds5.Trim());
                        }
                        d.Add("Codice Chiusura 5", sb_chiusura_5.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_6) && !i.codice_chiusura_6.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_6 = new StringBuilder();
                        sb_chiusura_6.Append(i.codice_chiusura_6.Trim());
                        if (!String.IsNullOrEmpty(i.cc6))
                        {
                            sb_chiusura_6.Append(" - " + i.cc6.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds6))
                        {
                            sb_chiusura_6.Append(" - " + i.ccds6.Trim());
                        }
                        d.Add("Codice Chiusura 6", sb_chiusura_6.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_7) && !i.codice_chiusura_7.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_7 = new StringBuilder();
                        sb_chiusura_7.Append(i.codice_chiusura_7.Trim());
                        if (!String.IsNullOrEmpty(i.cc7))
                        {
                            sb_chiusura_7.Append(" - " + i.cc7.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds7))
                        {
                            sb_chiusura_7.Append(" - " + i.ccds7.Trim());
                        }
                        d.Add("Codice Chiusura 7", sb_chiusura_7.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_8) && !i.codice_chiusura_8.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_8 = new StringBuilder();
                        sb_chiusura_8.Append(i.codice_chiusura_8.Trim());
                        if (!String.IsNullOrEmpty(i.cc8))
                        {
                            sb_chiusura_8.Append(" - " + i.cc8.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds8))
                        {
                            sb_chiusura_8.Append(" - " + i.ccds8.Trim());
                        }
                        d.Add("Codice Chiusura 8", sb_chiusura_8.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_9) && !i.codice_chiusura_9.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_9 = new StringBuilder();
                        sb_chiusura_9.Append(i.codice_chiusura_9.Trim());
                        if (!String.IsNullOrEmpty(i.cc9))
                        {
                            sb_chiusura_9.Append(" - " + i.cc9.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds9))
                        {
                            sb_chiusura_9.Append(" - " + i.ccds9.Trim());
                        }
                        d.Add("Codice Chiusura 9", sb_chiusura_9.ToString());
                    }

                    // Slot 10, the last.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_10) && !i.codice_chiusura_10.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_10 = new StringBuilder();
                        sb_chiusura_10.Append(i.codice_chiusura_10.Trim());
                        if (!String.IsNullOrEmpty(i.cc10))
                        {
                            sb_chiusura_10.Append(" - " + i.cc10.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds10))
                        {
                            sb_chiusura_10.Append(" - " + i.ccds10.Trim());
                        }
                        d.Add("Codice Chiusura 10", sb_chiusura_10.ToString());
                    }

                    // Signature row, trimmed.
                    if (!String.IsNullOrEmpty(i.firma) && !i.firma.Trim().Equals(String.Empty))
                    {
                        d.Add("Firma", i.firma.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.ser_buono) && !i.ser_buono.Trim().Equals(String.Empty))
                    {
                        d.Add("N° buono", i.ser_buono.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.seriale_rapportino) && !i.seriale_rapportino.Trim().Equals(String.Empty))
                    {
                        d.Add("Seriale rapportino", i.seriale_rapportino.Trim());
                    }

                    // Payment row.
                    if (!String.IsNullOrEmpty(i.pagamento) && !i.pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Pagamento", i.pagamento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.note_pagamento) && !i.note_pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note pagamento", i.note_pagamento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.codice_impianto) && !i.codice_impianto.Trim().Equals(String.Empty))
                    {
                        d.Add("Cod. impianto", i.codice_impianto.Trim());
                    }

                    // Address parts follow the LORMEDEX format, and the row needs a street name.
                    if (!String.IsNullOrEmpty(i.indirizzo) && !i.indirizzo.Trim().Equals(String.Empty))
                    {
                        // The builder collects the address parts in the fixed order type, street,
                        // number, internal, staircase.
                        StringBuilder sb_indirizzo = new StringBuilder();
                        string indirizzo_tipo = (String.IsNullOrEmpty(i.indirizzo_tipo) ? String.Empty : i.indirizzo_tipo.Trim());
                        string indirizzo = (String.IsNullOrEmpty(i.indirizzo) ? String.Empty : i.indirizzo.Trim());
                        string indirizzo_num = String.Empty;
                        if (i.indirizzo_num.HasValue)
                        {
                            if (i.indirizzo_num.Value > 0)
                            {
                                // Set only for a house number above zero.
                                indirizzo_num = i.indirizzo_num.ToString().Trim();
                            }
                        }
                        string indirizzo_num2 = (String.IsNullOrEmpty(i.indirizzo_num2) ? String.Empty : i.indirizzo_num2.Trim());
                        string indirizzo_scala = (String.IsNullOrEmpty(i.indirizzo_scala) ? String.Empty : i.indirizzo_scala.Trim());

                        if (!String.IsNullOrEmpty(indirizzo_tipo))
                        {
                            sb_indirizzo.Append(indirizzo_tipo);
                        }

                        if (!String.IsNullOrEmpty(indirizzo))
                        {
                            sb_indirizzo.Append(" " + indirizzo);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_num))
                        {
                            sb_indirizzo.Append(" ," + indirizzo_num);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_num2))
                        {
                            sb_indirizzo.Append(" Int: " + indirizzo_num2);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_scala))
                        {
                            sb_indirizzo.Append(" Scala: " + indirizzo_scala);
                        }

                        d.Add("Indirizzo imp", sb_indirizzo.ToString());
                    }

                    // Company row, untrimmed.
                    if (!String.IsNullOrEmpty(i.azienda_tecnico) && !i.azienda_tecnico.Trim().Equals(String.Empty))
                    {
                        d.Add("Azienda", i.azienda_tecnico);
                    }

                    // Import flag row.
                    if (!String.IsNullOrEmpty(i.generato) && !i.generato.Trim().Equals(String.Empty))
                    {
                        String generato_desc = String.Empty;
                        switch (i.generato)
                        {
                            case "S":
                                generato_desc = "SI";
                                break;
                            default:
                                generato_desc = "NO";
                                break;
                        }

                        d.Add("Rapportino importato", generato_desc);
                    }

                    // Hours row, positive only.
                    if (i.ore_lavoro.HasValue)
                    {
                        if (i.ore_lavoro.Value > 0)
                        {
                            d.Add("Ore lavoro", i.ore_lavoro.Value.ToString());
                        }
                    }

                    if (i.spese_viaggio.HasValue)
                    {
                        if (i.spese_viaggio.Value > 0)
                        {
                            d.Add("Spese viaggio", i.spese_viaggio.Value.ToString());
                        }
                    }

                    if (i.materiale.HasValue)
                    {
                        if (i.materiale.Value > 0)
                        {
                            d.Add("Materiale", i.materiale.Value.ToString());
                        }
                    }

                    if (i.anticipo.HasValue)
                    {
                        if (i.anticipo.Value > 0)
                        {
                            d.Add("Anticipo", i.anticipo.Value.ToString());
                        }
                    }

                    if (i.manodopera.HasValue)
                    {
                        if (i.manodopera.Value > 0)
                        {
                            d.Add("Manodopera", i.manodopera.Value.ToString());
                        }
                    }

                    if (i.diritto_chiamata.HasValue)
                    {
                        if (i.diritto_chiamata.Value > 0)
                        {
                            d.Add("Diritto chiamata", i.diritto_chiamata.Value.ToString());
                        }
                    }

                    // Total row, positive only.
                    if (i.totale.HasValue)
                    {
                        if (i.totale.Value > 0)
                        {
                            d.Add("Totale", i.totale.Value.ToString());
                        }
                    }

                    // Ends the DISCO list.
                    break;
                // Same full list as LORMEDEX.
                case "VELRIDOR":

                    // VELRIDOR is the seventh full branch, with the same labels and order.
                    if (!String.IsNullOrEmpty(i.codice_segnalazione) && !i.codice_segnalazione.Trim().Equals(String.Empty))
                    {
                        d.Add("Codice segnalazione", i.codice_segnalazione.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.seriale_chiamata) && !i.seriale_chiamata.Trim().Equals(String.Empty))
                    {
                        d.Add("N° Chiamata", i.seriale_chiamata.Trim());
                    }

                    // Maintenance row as in the other full branches.
                    if (!String.IsNullOrEmpty(i.codice_intervento) && !i.codice_intervento.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_manutenzione = new StringBuilder();
                        sb_manutenzione.Append(i.codice_intervento.Trim());
                        if (!String.IsNullOrEmpty(i.cidescri) && !i.cidescri.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidescri.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.cidessup) && !i.cidessup.Trim().Equals(String.Empty))
                        {
                            sb_manutenzione.Append(" - " + i.cidessup.Trim());
                        }
                        d.Add("Manutenzione", sb_manutenzione.ToString());
                    }


                    // Tests != null where the other branches use HasValue; for a nullable value
                    // the two mean the same, so the row rule does not change.
                    if (i.data_manutenzione != null)
                    {
                        d.Add("Data manutenzione", i.data_manutenzione.Value.ToString());
                    }

                    // Stato finale only for "1" or "0".
                    if (!String.IsNullOrEmpty(i.stato_finale) && !i.stato_finale.Trim().Equals(String.Empty))
                    {
                        string stato_finale_desc = String.Empty;
                        switch (i.stato_finale)
                        {
                            case "1":
                                stato_finale_desc = "In Funzione";
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                            case "0":
                                stato_finale_desc = "Fermo";
                                d.Add("Stato finale", stato_finale_desc);
                                break;
                        }
                    }

                    // Outcome row: "1" or "P" give Positivo, anything else Negativo.
                    if (!String.IsNullOrEmpty(i.esito_intervento) && !i.esito_intervento.Trim().Equals(String.Empty))
                    {
                        string esito_intervento_desc = String.Empty;
                        switch (i.esito_intervento)
                        {
                            case "1":
                                esito_intervento_desc = "Positivo";
                                break;
                            case "P":
                                esito_intervento_desc = "Positivo";
                                break;
                            default:
                                esito_intervento_desc = "Negativo";
                                break;
                        }
                        d.Add("Esito intervento", esito_intervento_desc);
                    }

                    // Description row, trimmed.
                    if (!String.IsNullOrEmpty(i.descrizione_intervento) && !i.descrizione_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Descrizione intervento", i.descrizione_intervento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.difetti_riscontrati) && !i.difetti_riscontrati.Trim().Equals(String.Empty))
                    {
                        d.Add("Difetti riscontrati", i.difetti_riscontrati.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.lavoro_eseguito) && !i.lavoro_eseguito.Trim().Equals(String.Empty))
                    {
                        d.Add("Lavoro eseguito", i.lavoro_eseguito.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.note_intervento) && !i.note_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note intervento", i.note_intervento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.tipo_intervento) && !i.tipo_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Tipo intervento", i.tipo_intervento.Trim());
                    }

                    // Closure slot 1 for VELRIDOR.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_1) && !i.codice_chiusura_1.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_1 = new StringBuilder();
                        sb_chiusura_1.Append(i.codice_chiusura_1.Trim());
                        if (!String.IsNullOrEmpty(i.cc1))
                        {
                            sb_chiusura_1.Append(" - " + i.cc1.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds1))
                        {
                            sb_chiusura_1.Append(" - " + i.ccds1.Trim());
                        }
                        d.Add("Codice Chiusura 1", sb_chiusura_1.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_2) && !i.codice_chiusura_2.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_2 = new StringBuilder();
                        sb_chiusura_2.Append(i.codice_chiusura_2.Trim());
                        if (!String.IsNullOrEmpty(i.cc2))
                        {
                            sb_chiusura_2.Append(" - " + i.cc2.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds2))
                        {
                            sb_chiusura_2.Append(" - " + i.ccds2.Trim());
                        }
                        d.Add("Codice Chiusura 2", sb_chiusura_2.ToString());
                    }

                    // Slot 3, same pattern.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_3) && !i.codice_chiusura_3.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_3 = new StringBuilder();
                        sb_chiusura_3.Append(i.codice_chiusura_3.Trim());
                        if (!String.IsNullOrEmpty(i.cc3))
                        {
                            sb_chiusura_3.Append(" - " + i.cc3.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds3))
                        {
                            sb_chiusura_3.Append(" - " + i.ccds3.Trim());
                        }
                        d.Add("Codice Chiusura 3", sb_chiusura_3.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_4) && !i.codice_chiusura_4.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_4 = new StringBuilder();
                        sb_chiusura_4.Append(i.codice_chiusura_4.Trim());
                        if (!String.IsNullOrEmpty(i.cc4))
                        {
                            sb_chiusura_4.Append(" - " + i.cc4.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds4))
                        {
                            sb_chiusura_4.Append(" - " + i.ccds4.Trim());
                        }
                        d.Add("Codice Chiusura 4", sb_chiusura_4.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_5) && !i.codice_chiusura_5.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_5 = new StringBuilder();
                        sb_chiusura_5.Append(i.codice_chiusura_5.Trim());
                        if (!String.IsNullOrEmpty(i.cc5))
                        {
                            sb_chiusura_5.Append(" - " + i.cc5.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds5))
                        {
                            sb_chiusura_5.Append(" - " + i.ccds5.Trim());
                        }
                        d.Add("Codice Chiusura 5", sb_chiusura_5.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_6) && !i.codice_chiusura_6.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_6 = new StringBuilder();
                        sb_chiusura_6.Append(i.codice_chiusura_6.Trim());
                        if (!String.IsNullOrEmpty(i.cc6))
                        {
                            sb_chiusura_6.Append(" - " + i.cc6.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds6))
                        {
                            sb_chiusura_6.Append(" - " + i.ccds6.Trim());
                        }
                        d.Add("Codice Chiusura 6", sb_chiusura_6.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_7) && !i.codice_chiusura_7.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_7 = new StringBuilder();
                        sb_chiusura_7.Append(i.codice_chiusura_7.Trim());
                        if (!String.IsNullOrEmpty(i.cc7))
                        {
                            sb_chiusura_7.Append(" - " + i.cc7.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds7))
                        {
                            sb_chiusura_7.Append(" - " + i.ccds7.Trim());
                        }
                        d.Add("Codice Chiusura 7", sb_chiusura_7.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_8) && !i.codice_chiusura_8.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_8 = new StringBuilder();
                        sb_chiusura_8.Append(i.codice_chiusura_8.Trim());
                        if (!String.IsNullOrEmpty(i.cc8))
                        {
                            sb_chiusura_8.Append(" - " + i.cc8.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds8))
                        {
                            sb_chiusura_8.Append(" - " + i.ccds8.Trim());
                        }
                        d.Add("Codice Chiusura 8", sb_chiusura_8.ToString());
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_9) && !i.codice_chiusura_9.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_9 = new StringBuilder();
                        sb_chiusura_9.Append(i.codice_chiusura_9.Trim());
                        if (!String.IsNullOrEmpty(i.cc9))
                        {
                            sb_chiusura_9.Append(" - " + i.cc9.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds9))
                        {
                            sb_chiusura_9.Append(" - " + i.ccds9.Trim());
                        }
                        d.Add("Codice Chiusura 9", sb_chiusura_9.ToString());
                    }

                    // Slot 10, the last.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_10) && !i.codice_chiusura_10.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_chiusura_10 = new StringBuilder();
                        sb_chiusura_10.Append(i.codice_chiusura_10.Trim());
                        if (!String.IsNullOrEmpty(i.cc10))
                        {
                            sb_chiusura_10.Append(" - " + i.cc10.Trim());
                        }
                        if (!String.IsNullOrEmpty(i.ccds10))
                        {
                            sb_chiusura_10.Append(" - " + i.ccds10.Trim());
                        }
                        d.Add("Codice Chiusura 10", sb_chiusura_10.ToString());
                    }

                    // Signature row, trimmed.
                    if (!String.IsNullOrEmpty(i.firma) && !i.firma.Trim().Equals(String.Empty))
                    {
                        d.Add("Firma", i.firma.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.ser_buono) && !i.ser_buono.Trim().Equals(String.Empty))
                    {
                        d.Add("N° buono", i.ser_buono.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.seriale_rapportino) && !i.seriale_rapportino.Trim().Equals(String.Empty))
                    {
                        d.Add("Seriale rapportino", i.seriale_rapportino.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.pagamento) && !i.pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Pagamento", i.pagamento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.note_pagamento) && !i.note_pagamento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note pagamento", i.note_pagamento.Trim());
                    }

                    if (!String.IsNullOrEmpty(i.codice_impianto) && !i.codice_impianto.Trim().Equals(String.Empty))
                    {
                        d.Add("Cod. impianto", i.codice_impianto.Trim());
                    }

                    // Address row, needs a non-blank street.
                    if (!String.IsNullOrEmpty(i.indirizzo) && !i.indirizzo.Trim().Equals(String.Empty))
                    {
                        StringBuilder sb_indirizzo = new StringBuilder();
                        string indirizzo_tipo = (String.IsNullOrEmpty(i.indirizzo_tipo) ? String.Empty : i.indirizzo_tipo.Trim());
                        string indirizzo = (String.IsNullOrEmpty(i.indirizzo) ? String.Empty : i.indirizzo.Trim());
                        string indirizzo_num = String.Empty;
                        if (i.indirizzo_num.HasValue)
                        {
                            if (i.indirizzo_num.Value > 0)
                            {
                                // Number text, set only for a value above zero.
                                indirizzo_num = i.indirizzo_num.ToString().Trim();
                            }
                        }
                        string indirizzo_num2 = (String.IsNullOrEmpty(i.indirizzo_num2) ? String.Empty : i.indirizzo_num2.Trim());
                        string indirizzo_scala = (String.IsNullOrEmpty(i.indirizzo_scala) ? String.Empty : i.indirizzo_scala.Trim());

                        if (!String.IsNullOrEmpty(indirizzo_tipo))
                        {
                            sb_indirizzo.Append(indirizzo_tipo);
                        }

                        if (!String.IsNullOrEmpty(indirizzo))
                        {
                            sb_indirizzo.Append(" " + indirizzo);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_num))
                        {
                            sb_indirizzo.Append(" ," + indirizzo_num);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_num2))
                        {
                            sb_indirizzo.Append(" Int: " + indirizzo_num2);
                        }

                        if (!String.IsNullOrEmpty(indirizzo_scala))
                        {
                            sb_indirizzo.Append(" Scala: " + indirizzo_scala);
                        }

                        d.Add("Indirizzo imp", sb_indirizzo.ToString());
                    }

                    // Company row, untrimmed.
                    if (!String.IsNullOrEmpty(i.azienda_tecnico) && !i.azienda_tecnico.Trim().Equals(String.Empty))
                    {
                        d.Add("Azienda", i.azienda_tecnico);
                    }

                    // Import flag row.
                    if (!String.IsNullOrEmpty(i.generato) && !i.generato.Trim().Equals(String.Empty))
                    {
                        String generato_desc = String.Empty;
                        switch (i.generato)
                        {
                            case "S":
                                generato_desc = "SI";
                                break;
                            default:
                                generato_desc = "NO";
                                break;
                        }

                        d.Add("Rapportino importato", generato_desc);
                    }

                    // Hours row, positive only.
                    if (i.ore_lavoro.HasValue)
                    {
                        if (i.ore_lavoro.Value > 0)
                        {
                            d.Add("Ore lavoro", i.ore_lavoro.Value.ToString());
                        }
                    }

                    if (i.spese_viaggio.HasValue)
                    {
                        if (i.spese_viaggio.Value > 0)
                        {
                            d.Add("Spese viaggio", i.spese_viaggio.Value.ToString());
                        }
                    }

                    if (i.materiale.HasValue)
                    {
                        if (i.materiale.Value > 0)
                        {
                            d.Add("Materiale", i.materiale.Value.ToString());
                        }
                    }

                    if (i.anticipo.HasValue)
                    {
                        if (i.anticipo.Value > 0)
                        {
                            d.Add("Anticipo", i.anticipo.Value.ToString());
                        }
                    }

                    if (i.manodopera.HasValue)
                    {
                        if (i.manodopera.Value > 0)
                        {
                            d.Add("Manodopera", i.manodopera.Value.ToString());
                        }
                    }

                    if (i.diritto_chiamata.HasValue)
                    {
                        if (i.diritto_chiamata.Value > 0)
                        {
                            d.Add("Diritto chiamata", i.diritto_chiamata.Value.ToString());
                        }
                    }

                    // Total row, positive only.
                    if (i.totale.HasValue)
                    {
                        if (i.totale.Value > 0)
                        {
                            d.Add("Totale", i.totale.Value.ToString());
                        }
                    }

                    // Ends the VELRIDOR list.
                    break;
                // Every tenant code not listed above lands here, including a null code, since a
                // switch on a null string with no null case goes to default.
                default:

                    // One variable serves all ten slots. Each block sets it again before use, so a
                    // value from an earlier slot never carries into a later one.
                    String append = String.Empty;
                    // The short list starts with the closure slots, under the shorter label Cod.
                    // Chiusura N rather than the full branches' Codice Chiusura N. The ccds fields
                    // are never read here.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_1) && !i.codice_chiusura_1.Trim().Equals(String.Empty))
                    {
                        // cc1 is added as stored, not trimmed, after an IsNullOrEmpty test.
                        // Example: code " C2 " with cc1 "Guasto" gives "C2 - Guasto"; with cc1
                        // null the row is just "C2".
                        append = (String.IsNullOrEmpty(i.cc1) ? String.Empty : " - " + i.cc1);
                        // Only the code is trimmed before the join, so any spaces around cc1 stay
                        // in the text.
                        d.Add("Cod. Chiusura 1", i.codice_chiusura_1.Trim() + append);
                    }

                    // Slot 2 follows the same short rule: its own code is required, then " - " and
                    // the untrimmed cc2 if that is non-empty.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_2) && !i.codice_chiusura_2.Trim().Equals(String.Empty))
                    {
                        append = (String.IsNullOrEmpty(i.cc2) ? String.Empty : " - " + i.cc2);
                        d.Add("Cod. Chiusura 2", i.codice_chiusura_2.Trim() + append);
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_3) && !i.codice_chiusura_3.Trim().Equals(String.Empty))
                    {
                        append = (String.IsNullOrEmpty(i.cc3) ? String.Empty : " - " + i.cc3);
                        d.Add("Cod. Chiusura 3", i.codice_chiusura_3.Trim() + append);
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_4) && !i.codice_chiusura_4.Trim().Equals(String.Empty))
                    {
                        append = (String.IsNullOrEmpty(i.cc4) ? String.Empty : " - " + i.cc4);
                        d.Add("Cod. Chiusura 4", i.codice_chiusura_4.Trim() + append);
                    }

                    // Slot 5, same short pattern.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_5) && !i.codice_chiusura_5.Trim().Equals(String.Empty))
                    {
                        append = (String.IsNullOrEmpty(i.cc5) ? String.Empty : " - " + i.cc5);
                        d.Add("Cod. Chiusura 5", i.codice_chiusura_5.Trim() + append);
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_6) && !i.codice_chiusura_6.Trim().Equals(String.Empty))
                    {
                        append = (String.IsNullOrEmpty(i.cc6) ? String.Empty : " - " + i.cc6);
                        d.Add("Cod. Chiusura 6", i.codice_chiusura_6.Trim() + append);
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_7) && !i.codice_chiusura_7.Trim().Equals(String.Empty))
                    {
                        append = (String.IsNullOrEmpty(i.cc7) ? String.Empty : " - " + i.cc7);
                        d.Add("Cod. Chiusura 7", i.codice_chiusura_7.Trim() + append);
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_8) && !i.codice_chiusura_8.Trim().Equals(String.Empty))
                    {
                        append = (String.IsNullOrEmpty(i.cc8) ? String.Empty : " - " + i.cc8);
                        d.Add("Cod. Chiusura 8", i.codice_chiusura_8.Trim() + append);
                    }

                    if (!String.IsNullOrEmpty(i.codice_chiusura_9) && !i.codice_chiusura_9.Trim().Equals(String.Empty))
                    {
                        append = (String.IsNullOrEmpty(i.cc9) ? String.Empty : " - " + i.cc9);
                        d.Add("Cod. Chiusura 9", i.codice_chiusura_9.Trim() + append);
                    }

                    // Slot 10, the last closure slot in the short list.
                    if (!String.IsNullOrEmpty(i.codice_chiusura_10) && !i.codice_chiusura_10.Trim().Equals(String.Empty))
                    {
                        append = (String.IsNullOrEmpty(i.cc10) ? String.Empty : " - " + i.cc10);
                        d.Add("Cod. Chiusura 10", i.codice_chiusura_10.Trim() + append);
                    }

                    // In the short list the description and notes come after the closure rows,
                    // whereas the full list puts them before.
                    if (!String.IsNullOrEmpty(i.descrizione_intervento) && !i.descrizione_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Descrizione intervento", i.descrizione_intervento.Trim());
                    }

                    // Notes row, trimmed, same label as in the full list.
                    if (!String.IsNullOrEmpty(i.note_intervento) && !i.note_intervento.Trim().Equals(String.Empty))
                    {
                        d.Add("Note intervento", i.note_intervento.Trim());
                    }

                    // Here the outcome code is shown trimmed but not translated: "P" stays "P"
                    // instead of becoming Positivo as in the full branches.
                    if (!String.IsNullOrEmpty(i.esito_intervento) && !i.esito_intervento.Trim().Equals(String.Empty))
                    {
                        // Added under the same label the full branches use, so one label can hold
                        // a raw code for some tenants and a word for others.
                        d.Add("Esito intervento", i.esito_intervento.Trim());
                    }

                    // Ends the short list; no stato finale, address or numeric rows are built for
                    // these tenants.
                    break;
            }
            // The dictionary is attached only after the switch has finished. For a record whose
            // detail fields are all blank it is an empty dictionary, not null.
            s.dettaglio = d;
            // The caller gets the filled output object; the input record is only read, never
            // changed.
            return s;
        }
    }
}
