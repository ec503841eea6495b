/*
 * Serves two endpoints: a search that returns a tenant's job orders or plants as display-ready
 * entries, and the insertion of a call for a plant under a job order. Both take the tenant from a
 * token claim. The value "VIRTU" routes the job-order, plant and call reads and writes to the VT
 * sets, restricted to the company in the tenant2 claim, while other tenants use the sets the
 * tenant helpers return. The search loads rows, filters them in memory, keeps at most 300 and maps
 * each one to Output_Ricerca with an HTML-tagged itemList. The insert first confirms the job order
 * and gathers its client, agent and valuation data, then reads the last serial and this year's
 * last number, and only then calls inserimentoChiamata2, which clones a template row through
 * fillChiamateTableInput and saves it in a transaction. Failures come back as objects carrying
 * err_title, err_detail and err_status_code instead of as thrown exceptions.
 */
using DalnoVia.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        /// <summary>
        /// Search endpoint. tipo picks the search: 1 searches job orders by codimp, indirizzo_imp,
        /// cli and comm; 3 searches plants by codimp and indirizzo_imp; 2 searches plants by cli
        /// against descCliente. Any other value gives one error entry with status 400. Parameters
        /// the chosen tipo does not use are ignored. A null or empty filter means no filter on that
        /// field. Every filter is a case-insensitive substring match, and the filters combine with
        /// AND.
        /// </summary>
        [HttpGet]
        [Route("ricerca_commessa_impianto2")]
        public async Task<ActionResult<IEnumerable<Output_Ricerca>>> ricerca_commessa_impianto2(int tipo, string token, string? codimp, string? indirizzo_imp, string? cli, string? comm)
        {
            // Used as the single error entry by every catch and by the default case; on success it
            // is never added to the list.
            Output_Ricerca output_Ricerca = new Output_Ricerca();
            // The tenant claim picks the data source below; only the exact value "VIRTU"
            // (string.Equals is ordinal and case-sensitive) takes the VT sets.
            string ten = getClaimValueByToken(token, "tenant");
            // HTTP status of the reply; it starts at 200, and only the catch blocks (500) and the
            // default case (400) change it.
            int sc = 200;
            List<Output_Ricerca> lista = new List<Output_Ricerca>();

            switch (tipo)
            {
                case 1:
                    try
                    {
                        if (ten.Equals("VIRTU"))
                        {
                            // For VIRTU the company code comes from a second claim, tenant2, and
                            // rows are restricted to it through lacodazi.
                            var ten2 = getClaimValueByToken(token, "tenant2");

                            this._VT_Commesse = _VT_Comm.Comm;
                            // Only the company filter runs in the database. ToListAsync brings
                            // every job order of company ten2 into memory, and the optional
                            // filters below work on that list with ToUpper and Contains, so they
                            // ignore case whatever the database collation is.
                            List<CommesseVT> commesse = await _VT_Commesse.Where(t => t.lacodazi.Equals(ten2)).ToListAsync();

                            if (!String.IsNullOrEmpty(codimp))
                            {
                                // Example: codimp "ab12" keeps a row whose imcodimp is "XAB123",
                                // since both sides are upper-cased before Contains. Rows with a
                                // null imcodimp are dropped whenever this filter is active.
                                commesse = commesse.Where(t => t.imcodimp != null && t.imcodimp.ToUpper().Contains(codimp.ToUpper())).ToList();
                            }

                            if (!String.IsNullOrEmpty(indirizzo_imp))
                            {
                                commesse = commesse.Where(t => t.imindiri2 != null && t.imindiri2.ToUpper().Contains(indirizzo_imp.ToUpper())).ToList();
                            }

                            if (!String.IsNullOrEmpty(cli))
                            {
                                commesse = commesse.Where(t => t.andescri != null && t.andescri.ToUpper().Contains(cli.ToUpper())).ToList();
                            }

                            if (!String.IsNullOrEmpty(comm))
                            {
                                commesse = commesse.Where(t => t.lacodcom != null && t.lacodcom.ToUpper().Contains(comm.ToUpper())).ToList();
                            }

                            // The cap of 300 applies after all filters, to rows in the order the
                            // query returned them. No ordering is applied, so which 300 rows are
                            // kept when more match is not fixed here.
                            commesse = commesse.Take(300).ToList();

                            foreach (var item in commesse)
                            {
                                Output_Ricerca o = fillOutputRicercaVT(item);
                                lista.Add(o);
                            }
                            sc = 200;
                        }
                        else
                        {
                            // For other tenants the job-order set comes from getCommesseByTenant,
                            // and everything that set yields is loaded before filtering.
                            this._comm = getCommesseByTenant(ten);

                            List<Commessa> commesse = await _comm.ToListAsync();

                            if (!String.IsNullOrEmpty(codimp))
                            {
                                commesse = commesse.Where(t => t.imcodimp != null && t.imcodimp.ToUpper().Contains(codimp.ToUpper())).ToList();
                            }

                            if (!String.IsNullOrEmpty(indirizzo_imp))
                            {
                                commesse = commesse.Where(t => t.imindiri2 != null && t.imindiri2.ToUpper().Contains(indirizzo_imp.ToUpper())).ToList();
                            }

                            if (!String.IsNullOrEmpty(cli))
                            {
                                commesse = commesse.Where(t => t.andescri != null && t.andescri.ToUpper().Contains(cli.ToUpper())).ToList();
                            }

                            if (!String.IsNullOrEmpty(comm))
                            {
                                commesse = commesse.Where(t => t.lacodcom != null && t.lacodcom.ToUpper().Contains(comm.ToUpper())).ToList();
                            }

                            commesse = commesse.Take(300).ToList();
                            foreach (var item in commesse)
                            {
                                // Non-VIRTU rows are Commessa and go through fillOutputRicerca;
                                // VIRTU rows are CommesseVT and go through fillOutputRicercaVT,
                                // which builds the same fields.
                                Output_Ricerca o = fillOutputRicerca(item);
                                lista.Add(o);
                            }
                            sc = 200;
                        }
                    }
                    catch (Exception e)
                    {
                        // On any exception, one error entry is appended after whatever rows lista
                        // already holds, and the status becomes 500.
                        output_Ricerca.err_title = "Errore in ricerca_commessa_impianto2.";
                        output_Ricerca.err_detail = e.Message;
                        output_Ricerca.err_status_code = "500";
                        sc = 500;
                        lista.Add(output_Ricerca);
                    }
                    break;

                // tipo 3: plant search by code and address; cli and comm are not used.
                case 3:
                    try
                    {
                        if (ten.Equals("VIRTU"))
                        {
                            var ten2 = getClaimValueByToken(token, "tenant2");
                            // Plants of VIRTU companies come from the VT plant set, filtered in
                            // the database by imcodazi equal to ten2 before the in-memory filters
                            // run.
                            List<Impianto> impianti = await _VT_impia.Impia.Where(t => t.imcodazi != null && t.imcodazi.Equals(ten2)).ToListAsync();
                            if (!String.IsNullOrEmpty(codimp))
                            {
                                impianti = impianti.Where(t => t.imcodimp != null && t.imcodimp.ToUpper().Contains(codimp.ToUpper())).ToList();
                            }

                            if (!String.IsNullOrEmpty(indirizzo_imp))
                            {
                                impianti = impianti.Where(t => t.imindiri2 != null && t.imindiri2.ToUpper().Contains(indirizzo_imp.ToUpper())).ToList();
                            }

                            impianti = impianti.Take(300).ToList();

                            foreach (var item in impianti)
                            {
                                // Both branches map plants through fillOutputRicercaByImpianto, so
                                // the reply carries plant fields only, with no job-order data.
                                Output_Ricerca o = fillOutputRicercaByImpianto(item);
                                lista.Add(o);
                            }
                            sc = 200;
                        }
                        else
                        {
                            this._impianto = getImpiantiByTenant(ten);
                            // The plant set from getImpiantiByTenant is further restricted to rows
                            // whose imcodazi equals the tenant code itself.
                            List<Impianto> impianti = await _impianto.Where(t => t.imcodazi != null && t.imcodazi.Equals(ten)).ToListAsync();
                            if (!String.IsNullOrEmpty(codimp))
                            {
                                impianti = impianti.Where(t => t.imcodimp != null && t.imcodimp.ToUpper().Contains(codimp.ToUpper())).ToList();
                            }

                            if (!String.IsNullOrEmpty(indirizzo_imp))
                            {
                                impianti = impianti.Where(t => t.imindiri2 != null && t.imindiri2.ToUpper().Contains(indirizzo_imp.ToUpper())).ToList();
                            }

                            impianti = impianti.Take(300).ToList();

                            foreach (var item in impianti)
                            {
                                Output_Ricerca o = fillOutputRicercaByImpianto(item);
                                lista.Add(o);
                            }
                            sc = 200;
                        }
                    }
                    catch (Exception e)
                    {
                        output_Ricerca.err_title = "Errore in ricerca impianti2.";
                        output_Ricerca.err_detail = e.Message;
                        output_Ricerca.err_status_code = "500";
                        sc = 500;
                        lista.Add(output_Ricerca);
                    }
                    break;

                // tipo 2: plant search by client description only. codimp, indirizzo_imp and comm
                // are ignored, so an empty cli returns the first 300 plants of the company.
                case 2:

                    try
                    {
                        if (ten.Equals("VIRTU"))
                        {
                            var ten2 = getClaimValueByToken(token, "tenant2");
                            List<Impianto> impianti = await _VT_impia.Impia.Where(t => t.imcodazi != null && t.imcodazi.Equals(ten2)).ToListAsync();
                            if (!String.IsNullOrEmpty(cli))
                            {
                                // Matches descCliente, a field of the plant, not andescri as the
                                // job-order search does.
                                impianti = impianti.Where(t => t.descCliente != null && t.descCliente.ToUpper().Contains(cli.ToUpper())).ToList();
                            }

                            impianti = impianti.Take(300).ToList();

                            foreach (var item in impianti)
                            {
                                Output_Ricerca o = fillOutputRicercaByImpianto(item);
                                lista.Add(o);
                            }

                            sc = 200;
                        }
                        else
                        {
                            this._impianto = getImpiantiByTenant(ten);
                            List<Impianto> impianti = await _impianto.Where(t => t.imcodazi != null && t.imcodazi.Equals(ten)).ToListAsync();
                            if (!String.IsNullOrEmpty(cli))
                            {
                                // As in the VIRTU branch, the client match ignores case.
                                impianti = impianti.Where(t => t.descCliente != null && t.descCliente.ToUpper().Contains(cli.ToUpper())).ToList();
                            }
                            impianti = impianti.Take(300).ToList();

                            foreach (var item in impianti)
                            {
                                Output_Ricerca o = fillOutputRicercaByImpianto(item);
                                lista.Add(o);
                            }

                            sc = 200;
                        }
                    }
                    catch (Exception e)
                    {
                        output_Ricerca.err_title = "Errore in ricerca impianti2.";
                        output_Ricerca.err_detail = e.Message;
                        output_Ricerca.err_status_code = "500";
                        sc = 500;
                        lista.Add(output_Ricerca);
                    }
                    break;
                // Reached by any tipo other than 1, 2 or 3. No query runs, and the reply is one
                // error entry with status 400.
                default:
                    output_Ricerca.err_title = "Errore in ricerca_commessa_impianto2.";
                    output_Ricerca.err_detail = "Tipo Ricerca non corretto";
                    output_Ricerca.err_status_code = "400";
                    sc = 400;
                    lista.Add(output_Ricerca);
                    break;
            }

            // The HTTP status always matches sc. The body is always a list, even when there is
            // an error.
            return StatusCode(sc, lista);
        }

        /// <summary>
        /// Creates a call for plant codimp under job order codice_commessa. The job order must
        /// exist for that exact code and plant (for VIRTU, also for company ten2). Its data is
        /// gathered, the next serial and this year's number are read, and inserimentoChiamata2
        /// writes the row. The HTTP status is 500 only when an exception reaches a catch here. It
        /// stays 200 for the not-found and serial-lookup errors, which report 400 only in
        /// err_status_code.
        /// </summary>
        [HttpPost]
        [Route("chiamata/inserisci")]
        public async Task<ActionResult<Chiamate_out>> Chiamata_Insert(string token, string codimp, string codice_commessa)
        {
            // Starts as an empty result. On the insert path it is replaced by what
            // inserimentoChiamata2 returns; otherwise it is filled with error fields.
            Chiamate_out uscita = new Chiamate_out();
            int sc = 200;
            string ten = string.Empty;
            // Holds the tccodice claim. It is written to chtchiam of the new call and echoed back
            // in t_str and tr_str.
            string tecnico = string.Empty;
            bool esiste = false;
            string commessa = string.Empty;
            decimal tecnico2 = 0;
            string lacodcli = string.Empty;
            string lacodage = string.Empty;
            string analisiContrattoDescr = string.Empty;
            string analisisDescrizione = string.Empty;
            decimal commCategoria = 0;
            string codvalfat = string.Empty;
            string desvalfat = string.Empty;
            string res_codcon = string.Empty;
            string analisiIsTipo = string.Empty;
            string ten2 = string.Empty;

            try
            {
                // Claims are read inside the try, so an exception while reading them becomes a 500
                // reply with its message.
                ten = getClaimValueByToken(token, "tenant");
                tecnico = getClaimValueByToken(token, "tccodice");

                Console.WriteLine("Tenant " + ten);
                if (ten.Equals("VIRTU"))
                {
                    ten2 = getClaimValueByToken(token, "tenant2");
                    // Inside the query, Equals is translated to SQL equality, so case handling
                    // here follows the database collation, unlike the ToUpper matching of the
                    // search.
                    esiste = await this._VT_Comm.Comm.AnyAsync(t => t.lacodcom.Equals(codice_commessa) && t.imcodimp.Equals(codimp) && t.lacodazi.Equals(ten2));
                    if(esiste)
                    {
                        // The matching row is read again in full. With no ordering,
                        // FirstOrDefaultAsync takes any one row if several share code, plant and
                        // company.
                        var risultato = await this._VT_Comm.Comm.Where(t => t.lacodcom.Equals(codice_commessa) && t.imcodimp.Equals(codimp) && t.lacodazi.Equals(ten2)).FirstOrDefaultAsync();
                        if (risultato is not null)
                        {
                            lacodcli = risultato.lacodcli;

                            lacodage = risultato.averagent;

                            analisiContrattoDescr = risultato.analisiContrattoDescr;

                            commCategoria = (decimal)risultato.lacodcat;

                            // When the category has no valuation the tuple is null and desvalfat
                            // stays empty, so val_str is empty in the reply.
                            Tuple<string, string> descval = await recuperaValorizzazione(commCategoria);

                            if (descval != null)
                            {
                                codvalfat = descval.Item1;
                                desvalfat = descval.Item2;
                            }

                            res_codcon = risultato.rescodcon;
                            analisiIsTipo = risultato.analisiIsTipo;
                        }
                    }
                }
                else
                {
                    Console.WriteLine("PRENDO COMMESSA TITANIUM");
                    this._comm = getCommesseByTenant(ten);
                    // Here existence is decided by reading the job-order code of the first match:
                    // a null or empty result means no job order for that code and plant.
                    commessa = await this._comm.Where(t => t.lacodcom.Equals(codice_commessa) && t.imcodimp.Equals(codimp)).Select(t => t.lacodcom).FirstOrDefaultAsync();

                    if (!string.IsNullOrEmpty(commessa))
                    {
                        esiste = true;
                    }

                    if (esiste)
                    {
                        // For non-VIRTU tenants the match is on code and plant only, within the
                        // set getCommesseByTenant returned.
                        var risultato = await this._comm.Where(t => t.lacodcom.Equals(codice_commessa) && t.imcodimp.Equals(codimp)).FirstOrDefaultAsync();
                        if (risultato is not null)
                        {
                            tecnico2 = await this._comm.Where(t => t.lacodcom.Equals(codice_commessa) && t.imcodimp.Equals(codimp)).Select(t => t.latecass).FirstOrDefaultAsync();
                            lacodcli = risultato.lacodcli;

                            lacodage = risultato.averagent;

                            analisiContrattoDescr = risultato.analisiContrattoDescr;
                            analisisDescrizione = risultato.analisisDescrizione;
                            commCategoria = (decimal)risultato.lacodcat;

                            Tuple<string, string> descval = await recuperaValorizzazione(commCategoria);

                            if (descval != null)
                            {
                                codvalfat = descval.Item1;
                                desvalfat = descval.Item2;
                            }

                            res_codcon = risultato.rescodcon;
                            analisiIsTipo = risultato.analisiIsTipo;
                        }
                    }
                }

                // Serial and progressive are read before inserting and are only used when both
                // are non-empty. The VIRTU serial and progressive are those of the company ten2.
                if (esiste)
                {
                    // d is taken before the insert; only its date reaches the reply, through
                    // ht_str.
                    DateTime d = DateTime.Now;
                    string serLetto = string.Empty;
                    if (ten.Equals("VIRTU"))
                    {
                        // For VIRTU the serial is the highest chserial of company ten2, or "0" if
                        // it has none, so a company's first call gets serial "0000000001".
                        var recupero = await recuperaBaseoLastSerialeVT(ten2);
                        serLetto = recupero.Item1;
                    }
                    else
                    {
                        // For other tenants, a set with no call gives null. That fails the check
                        // below and returns the serial error instead of inserting.
                        serLetto = await recuperaLastSeriale(ten);
                    }
                    // progLetto is the highest chnumero of the current year as text, or "0" if
                    // there is none, so it is never empty. For VIRTU, recuperaBaseoLastSerialeVT
                    // is queried a second time to get it.
                    string progLetto = await recuperaLastProgressivoSeriale(ten, ten2);

                    // Both values are passed as text to inserimentoChiamata2, where the serial is
                    // incremented and the number is increased by one.
                    if (!String.IsNullOrEmpty(serLetto) && !String.IsNullOrEmpty(progLetto))
                    {
                        if (ten.Equals("VIRTU"))
                        {
                            uscita = await inserimentoChiamata2(ten, tecnico, codimp, serLetto, progLetto, codice_commessa, ten2);
                            // These fields are set on whatever inserimentoChiamata2 returned,
                            // error results included, and sc stays 200, so a caller must read
                            // err_status_code to know whether the row was written.
                            uscita.ht_str = azzeraOreMinutiDate(d);
                            uscita.val_str = desvalfat;
                            uscita.t_str = tecnico;
                            uscita.c_str = lacodcli;
                            uscita.a_str = lacodage;
                            uscita.d_str = analisiContrattoDescr;
                            uscita.q_str = analisisDescrizione;
                            uscita.tr_str = tecnico;
                            uscita.coa_str = res_codcon;
                            uscita.anIsTipo = analisiIsTipo;

                            sc = 200;
                        }
                        else
                        {
                            try
                            {
                                // Non-VIRTU passes an empty ten2, which inserimentoChiamata2 does
                                // not read on this path.
                                uscita = await inserimentoChiamata2(ten, tecnico, codimp, serLetto, progLetto, codice_commessa, String.Empty);
                                uscita.ht_str = azzeraOreMinutiDate(d);
                                uscita.val_str = desvalfat;
                                uscita.t_str = tecnico;
                                uscita.c_str = lacodcli;
                                uscita.a_str = lacodage;
                                uscita.d_str = analisiContrattoDescr;
                                uscita.q_str = analisisDescrizione;
                                uscita.tr_str = tecnico;
                                uscita.coa_str = res_codcon;
                                uscita.anIsTipo = analisiIsTipo;

                                sc = 200;
                            }catch(Exception e)
                            {
                                sc = 500;

                                uscita.err_title = "Errore Inserimento.";
                                uscita.err_detail = e.Message;
                                uscita.err_status_code = "500";
                            }
                        }
                    }
                    else
                    {
                        // Reached when serLetto is null or empty. sc is not changed, so the HTTP
                        // status is 200 while err_status_code is 400.
                        uscita.err_title = "Errore Inserimento.";
                        uscita.err_detail = "Errore recupera Seriali - serLetto: " + serLetto + ", progLetto: " + progLetto;
                        uscita.err_status_code = "400";
                    }
                }
                else
                {
                    // A missing job order also keeps HTTP 200 and reports 400 only in
                    // err_status_code.
                    uscita.err_title = "Errore recupero commesse.";
                    uscita.err_detail = "Non esiste commessa con codice " + codice_commessa;
                    uscita.err_status_code = "400";
                }
            }
            catch (Exception e)
            {
                // Any exception not handled deeper, from claims, job-order lookups, valuation or
                // serial reads, ends here with HTTP 500.
                uscita.err_title = "Errore Inserimento.";
                uscita.err_detail = e.Message;
                uscita.err_status_code = "500";
                sc = 500;
            }
            return StatusCode(sc, uscita);
        }

        /// <summary>
        /// Maps a job-order row to a search result. desc_commessa also receives the code lacodcom,
        /// and itemList is the display text built below.
        /// </summary>
        private Output_Ricerca fillOutputRicerca(Commessa input)
        {
            Output_Ricerca outP = new Output_Ricerca();
            outP.codice_commessa = input.lacodcom;
            outP.desc_commessa = input.lacodcom;
            outP.tipo_cliente_comm = input.latipcli;
            outP.cliente_comm = input.lacodcli;
            outP.dt_fine_validita = input.ladatchi;
            outP.codice_impianto = input.imcodimp;
            outP.imindiri1 = input.imindiri1;
            outP.imindiri2 = input.imindiri2;
            outP.imindiri3 = input.imindiri3;
            outP.imindiri4 = input.imindiri4;
            outP.imindiri5 = input.imindiri5;
            outP.desc_cliente_comm = input.andescri;
            outP.cap_impianto = input.imcodcap;
            outP.provincia_impianto = input.improvin;
            StringBuilder sb = new StringBuilder();
            // Example: lacodcom " C01 " and ladeslav "Lavori " give the first line "<b>Comm:
            // <b>C01 - Lavori". With no ladeslav it is just the trimmed code; with no code the
            // line still appears, with an empty value.
            string lacodcom = !String.IsNullOrEmpty(input.lacodcom) ? input.lacodcom.Trim() : String.Empty;

            if (!String.IsNullOrEmpty(input.ladeslav))
            {
                lacodcom = lacodcom + " - "+ input.ladeslav.Trim();
            }
            // AppendLine ends each part with Environment.NewLine, so itemList holds one to three
            // lines.
            sb.AppendLine ("<b>Comm: <b>" + lacodcom);
            if(!String.IsNullOrEmpty(input.imcodimp))
            {
                sb.AppendLine("<b>Imp: <b>" + input.imcodimp);
            }
            if (!String.IsNullOrEmpty(input.andescri))
            {
                string val = input.andescri;
                // The client description is cut to its first 25 characters for the display text
                // only; desc_cliente_comm keeps the full value.
                val = val.Length > 25 ? val.Substring(0, 25) : val;
                sb.AppendLine("<b>Cli <b>" + val);
            }
            outP.itemList = sb.ToString();
            sb.Clear();
            return outP;
        }
        /// <summary>
        /// Same fields and display text as fillOutputRicerca, for VIRTU's CommesseVT rows.
        /// </summary>
        private Output_Ricerca fillOutputRicercaVT(CommesseVT input)
        {
            Output_Ricerca outP = new Output_Ricerca();
            outP.codice_commessa = input.lacodcom;
            outP.desc_commessa = input.lacodcom;
            outP.tipo_cliente_comm = input.latipcli;
            outP.cliente_comm = input.lacodcli;
            outP.dt_fine_validita = input.ladatchi;
            outP.codice_impianto = input.imcodimp;
            outP.imindiri1 = input.imindiri1;
            outP.imindiri2 = input.imindiri2;
            outP.imindiri3 = input.imindiri3;
            outP.imindiri4 = input.imindiri4;
            outP.imindiri5 = input.imindiri5;
            outP.desc_cliente_comm = input.andescri;
            outP.cap_impianto = input.imcodcap;
            outP.provincia_impianto = input.improvin;
            StringBuilder sb = new StringBuilder();
            string lacodcom = !String.IsNullOrEmpty(input.lacodcom) ? input.lacodcom.Trim() : String.Empty;

            if (!String.IsNullOrEmpty(input.ladeslav))
            {
                lacodcom = lacodcom + " - " + input.ladeslav.Trim();
            }
            sb.AppendLine("<b>Comm: <b>" + lacodcom);
            if (!String.IsNullOrEmpty(input.imcodimp))
            {
                sb.AppendLine("<b>Imp: <b>" + input.imcodimp);
            }
            if (!String.IsNullOrEmpty(input.andescri))
            {
                string val = input.andescri;
                val = val.Length > 25 ? val.Substring(0, 25) : val;
                sb.AppendLine("<b>Cli <b>" + val);
            }
            outP.itemList = sb.ToString();
            sb.Clear();
            return outP;
        }

        /// <summary>
        /// Maps a plant to a search result with plant fields only. itemList holds the plant line,
        /// an optional description line and one address line.
        /// </summary>
        private Output_Ricerca fillOutputRicercaByImpianto(Impianto input)
        {
            Output_Ricerca outP = new Output_Ricerca();
            outP.codice_impianto = input.imcodimp;
            outP.descrizione_impianto = input.imdescri;
            outP.imindiri1 = input.imindiri1;
            outP.imindiri2 = input.imindiri2;
            outP.imindiri3 = input.imindiri3;
            outP.imindiri4 = input.imindiri4;
            outP.imindiri5 = input.imindiri5;
            outP.cap_impianto = input.imcodcap;
            outP.provincia_impianto = input.improvin;

            StringBuilder sb = new StringBuilder();
            // The plant line is written even when imcodimp is null or empty.
            sb.AppendLine("<b>Imp: <b>" + input.imcodimp);
            if(!String.IsNullOrEmpty(input.imdescri))
            {
                sb.AppendLine(input.imdescri);
            }

            string imindiri1 = !String.IsNullOrEmpty(input.imindiri1) ? input.imindiri1.Trim() : String.Empty;
            string imindiri2 = !String.IsNullOrEmpty(input.imindiri2) ? input.imindiri2.Trim() : String.Empty;
            string imindiri3 = String.Empty;
            // The third address part is numeric. It is shown only when it is present and greater
            // than zero, so zero and negative values are left out.
            if(input.imindiri3.HasValue)
            {
                if(input.imindiri3.Value>0)
                {
                    imindiri3 = input.imindiri3.ToString().Trim();
                }
            }
            string imindiri4 = !String.IsNullOrEmpty(input.imindiri4) ? input.imindiri4.Trim() : String.Empty;
            string imindiri5 = !String.IsNullOrEmpty(input.imindiri5) ? input.imindiri5.Trim() : String.Empty;

            // Parts are joined with fixed separators. Example: A, B, 12, 3 and C give "A B ,12
            // Int: 3 Scala: C". If the first part is empty, the line starts with a space, as in "
            // B ,12".
            string full = String.Empty;

            if(!String.IsNullOrEmpty(imindiri1))
            {
                full += imindiri1;
            }

            if (!String.IsNullOrEmpty(imindiri2))
            {
                full = full + " " + imindiri2;
            }
            if (!String.IsNullOrEmpty(imindiri3))
            {
                full = full + " ," + imindiri3;
            }
            if (!String.IsNullOrEmpty(imindiri4))
            {
                full = full + " Int: "+ imindiri4;
            }
            if (!String.IsNullOrEmpty(imindiri5))
            {
                full = full + " Scala: " + imindiri5;
            }

            // The address line is appended even when every part is empty, which leaves an empty
            // last line.
            sb.AppendLine(full);

            outP.itemList = sb.ToString();

            sb.Clear();

            return outP;
        }

        /// <summary>
        /// Builds the new call from the template row t. Date and time fields are taken from the
        /// current local time. Example at 14:35: chora and choraapi are 14, chminapi is 35, and
        /// choraapf is 15. At 23:xx choraapf wraps to 0.
        /// </summary>
        private ChiamateTable fillChiamateTableInput(ChiamateTable t, string codimp, string tecnico, string tenant, string serialeLetto, string progLetto, string seriale_commessa)
        {
            // The clock is read again here, so these times can differ slightly from the d taken in
            // Chiamata_Insert.
            DateTime d = DateTime.Now;
            ChiamateTable ch = new ChiamateTable();

            string anno = Convert.ToString(d.Year);

            string nuovoSeriale = getNuovoSerialeChiamata(serialeLetto);

            // Fields not derived from the clock or the arguments are copied from the template t,
            // so the new call inherits the template's values for them.
            ch.chcodazi = t.chcodazi;
            ch.chserial = nuovoSeriale;
            ch.chtipo = "X";
            // chcodese is the current year as text, the same key recuperaLastNumero filters on.
            ch.chcodese = anno;
            // Example: progLetto "41" gives chnumero 42. At a year's first call progLetto is "0",
            // so the number restarts at 1 while the serial keeps growing across years.
            // Convert.ToDecimal throws on non-numeric text.
            ch.chnumero = Convert.ToDecimal(progLetto) + 1;
            ch.chdata = d.Date;
            ch.chora = d.Hour;
            ch.chmin = d.Minute;
            ch.chopins = t.chopins;
            ch.chopass = t.chopass;
            ch.chopchi = t.chopchi;
            ch.chcodimp = codimp;
            ch.chaziimp = t.chaziimp;
            ch.chtchiam = tecnico;
            ch.chtmanut = t.chtmanut;
            ch.chstato = "C";
            ch.chdtapp = d.Date;
            ch.choraapi = d.Hour;
            ch.chminapi = d.Minute;
            ch.choraapf = d.AddHours(1).Hour;
            // chminapf equals chminapi, so the planned slot spans exactly one hour.
            ch.chminapf = d.Minute;
            // chrifer receives the job-order code, which Chiamata_Insert passes in as
            // seriale_commessa.
            ch.chrifer = seriale_commessa;
            ch.chtelef = t.chtelef;
            ch.chcodseg = t.chcodseg;
            ch.chstopi = t.chstopi;
            ch.chnote = t.chnote;
            ch.chdtass = d.Date;
            ch.chorass = d.Hour;
            ch.chminass = d.Minute;
            ch.chdtchi = t.chdtchi;
            ch.chorachi = t.chorachi;
            ch.chminchi = t.chminchi;
            ch.chdtlin = t.chdtlin;
            ch.chorali = t.chorali;
            ch.chminli = t.chminli;
            ch.chdtlfi = t.chdtlfi;
            ch.choralf = t.choralf;
            ch.chminlf = t.chminlf;
            ch.chvalfat = t.chvalfat;
            ch.cpccchk = getCpccchk(10);
            ch.chnrap1 = t.chnrap1;
            ch.chsrap1 = t.chsrap1;
            ch.chnrap2 = t.chnrap2;
            ch.chsrap2 = t.chsrap2;
            ch.chmodrac = t.chmodrac;
            ch.chprgann = t.chprgann;
            ch.chserchi = t.chserchi;
            ch.chdesfat = t.chdesfat;
            ch.chdessup = t.chdessup;
            ch.chimpofa = t.chimpofa;
            ch.chserdoc = t.chserdoc;
            ch.chimpmat = t.chimpmat;
            ch.chimpman = t.chimpman;
            ch.chperman = t.chperman;
            ch.chfleste = t.chfleste;
            ch.chflstim = t.chflstim;
            ch.chserext = t.chserext;
            ch.chrifiutata = t.chrifiutata;

            return ch;
        }
        /// <summary>
        /// Example: "0000000041" parses to 41, becomes 42 and is padded to "0000000042"; "0" gives
        /// "0000000001". int.Parse throws FormatException for non-digit text and OverflowException
        /// above 2147483647. PadLeft never shortens, so a longer result stays as it is.
        /// </summary>
        private string getNuovoSerialeChiamata(string lastSerial)
        {
            int numero = int.Parse(lastSerial);

            numero++;

            return numero.ToString().PadLeft(10, '0');
        }

        /// <summary>
        /// Billing valuation (code, description) of a job-order category, from the Valorizzazioni table
        /// of the API database, or null when the category has none.
        /// </summary>
        private async Task<Tuple<string, string>> recuperaValorizzazione(decimal categoria)
        {
            // If several rows share the category, the first one returned is used, with no ordering
            // applied.
            Valorizzazioni v = await _config.val.FirstOrDefaultAsync(t => t.categoria == categoria);
            return v == null ? null : Tuple.Create(v.codvalfat, v.desvalfat);
        }

        /// <summary>
        /// The last recorded call of the company ten2 in VIRTU's call table: its serial, or the base
        /// "0" when the company has no call yet, and the last call number of the current year.
        /// </summary>
        private async Task<Tuple<string, string>> recuperaBaseoLastSerialeVT(string ten2)
        {
            // The VT table is shared by all VIRTU companies, so both maxima are taken only over
            // rows of company ten2.
            var chiamate = getChiamateTableVTByTenant(ten2).Where(t => t.chcodazi == ten2);
            // Serials are compared as strings, which matches numeric order only because they are
            // zero-padded to the same width.
            return Tuple.Create(await chiamate.MaxAsync(t => t.chserial) ?? "0", await recuperaLastNumero(chiamate));
        }

        /// <summary>
        /// Serial of the last recorded call of the company (the calls' serials are zero-padded, so the
        /// highest is the last); null when the company has no call.
        /// </summary>
        private async Task<string> recuperaLastSeriale(string ten)
        {
            // No company filter is added here; the maximum is over everything
            // getChiamateTableByTenant returns.
            return await getChiamateTableByTenant(ten).MaxAsync(t => t.chserial);
        }

        /// <summary>
        /// Number of the last call recorded in the current year, "0" before the first; VIRTU's are
        /// those of the company ten2.
        /// </summary>
        private async Task<string> recuperaLastProgressivoSeriale(string ten, string ten2)
        {
            return ten.Equals("VIRTU") ? (await recuperaBaseoLastSerialeVT(ten2)).Item2 : await recuperaLastNumero(getChiamateTableByTenant(ten));
        }

        private static async Task<string> recuperaLastNumero(IQueryable<ChiamateTable> chiamate)
        {
            // The current local year as text, matched exactly against chcodese, which
            // fillChiamateTableInput writes the same way.
            string anno = Convert.ToString(DateTime.Today.Year);
            // With no call this year Max yields null, which becomes 0 and then "0".
            return Convert.ToString(await chiamate.Where(t => t.chcodese == anno).MaxAsync(t => t.chnumero) ?? 0);
        }

        /// <summary>
        /// The day of d with hours and minutes set to zero, as text.
        /// </summary>
        private static string azzeraOreMinutiDate(DateTime d)
        {
            // Example: a time of 14:35 gives the date followed by " 00:00:00". In a custom format
            // string, ':' is the current culture's time separator.
            return d.Date.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// VIRTU's companies keep their calls in the VT call table, told apart by chcodazi.
        /// </summary>
        private DbSet<ChiamateTable> getChiamateTableVTByTenant(string tenant2)
        {
            // Every non-empty tenant2 gets the same set, and null or empty gives null, so callers
            // must pass a non-empty company code and filter by chcodazi themselves.
            return string.IsNullOrEmpty(tenant2) ? null : _VT_chiatable.Chi;
        }

        /// <summary>
        /// Writes the new call and returns its key fields. ten picks the path: other tenants use
        /// the tenant's call table with its first row as template, and VIRTU uses the VT table with
        /// the first row of company ten2. Every exception is caught here and returned as a
        /// Chiamate_out with err_status_code "500", so the method does not throw to its caller.
        /// </summary>
        private async Task<Chiamate_out> inserimentoChiamata2(string ten, string tecnico, string codimp, string serLetto, string progLetto, string codice_commessa, string ten2)
        {
            int numRighe = 0;

            try
            {
                Chiamate_out e = new Chiamate_out();
                // val_str and ht_str start null; Chiamata_Insert fills them after this method
                // returns.
                e.val_str = null;
                e.ht_str = null;

                if (!ten.Equals("VIRTU"))
                {
                    this._schedaTecnico = getChiamateTableByTenant(ten);

                    // The template is the first row the tenant's call table returns, with no
                    // filter or ordering. An empty table means no call can be built, reported as
                    // 400.
                    ChiamateTable ct = await this._schedaTecnico.FirstOrDefaultAsync();

                    if(ct is null)
                    {
                        e.err_title = "Errore Inserimento.";
                        e.err_detail = "ChiamateTable non esiste.";
                        e.err_status_code = "400";
                        return e;
                    }

                    ChiamateTable chiamate = fillChiamateTableInput(ct, codimp, tecnico, ten, serLetto, progLetto, codice_commessa);

                    try
                    {
                        this._impianto = getImpiantiByTenant(ten);
                        // The plant is looked up by code only, to copy its two descriptions and
                        // client code onto the call. If none matches, those fields stay unset; if
                        // the lookup throws, the error is only logged and the insert still goes
                        // ahead.
                        var impianto = await this._impianto.Where(t => t.imcodimp.Equals(codimp)).FirstOrDefaultAsync();
                        if (impianto is not null)
                        {
                            chiamate.chdescr1 = impianto.imdescri1;
                            chiamate.chdescr2 = impianto.imdescri2;
                            chiamate.chcodcli = impianto.imcodcli;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Errore recupero impianto. " + ex.Message);
                    }

                    // TransactionScopeAsyncFlowOption.Enabled lets the ambient transaction follow
                    // the awaits inside. Complete runs only after SaveChangesAsync succeeds, so a
                    // failed save leaves the scope uncompleted and the exception goes to the
                    // catches below.
                    using (var scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeAsyncFlowOption.Enabled))
                    {
                        this._schedaTecnico.Add(chiamate);

                        // CountAsync queries the database before the save, so it counts the rows
                        // already stored, not the one just added. The "OK" fields are set only
                        // when this count is positive.
                        numRighe = await this._schedaTecnico.CountAsync();
                        await _ctxSchedaTecnico.SaveChangesAsync();
                        scope.Complete();
                    }

                    if (numRighe > 0)
                    {
                        e.err_title = "OK";
                        e.err_detail = "Righe 1.";
                        e.err_status_code = "200";
                    }
                    // The key fields are copied whether or not the OK fields were set.
                    e.chserial = chiamate.chserial;
                    e.chnumero = chiamate.chnumero;
                    e.chcodimp = chiamate.chcodimp;
                    e.chora = chiamate.chora;
                    e.chmin = chiamate.chmin;
                }
                else
                {
                    // For VIRTU the call table is chosen by ten2. The template row is the first
                    // call of the company ten2 in that table.
                    this._schedaTecnicoVT = getChiamateTableVTByTenant(ten2);

                    ChiamateTable ct = await this._schedaTecnicoVT.Where(t => t.chcodazi == ten2).FirstOrDefaultAsync();

                    if (ct is null)
                    {
                        e.err_title = "Errore Inserimento.";
                        e.err_detail = "ChiamateTable non esiste.";
                        e.err_status_code = "400";
                        return e;
                    }

                    ChiamateTable chiamate = fillChiamateTableInput(ct, codimp, tecnico, ten, serLetto, progLetto, codice_commessa);

                    try
                    {
                        // The VIRTU branch reads the plant of the company ten2 from the VIRTU plant
                        // set. Any failure is only logged, and the insert still goes ahead.
                        var impianto = await _VT_impia.Impia.Where(t => t.imcodazi == ten2 && t.imcodimp.Equals(codimp)).FirstOrDefaultAsync();
                        if (impianto is not null)
                        {
                            chiamate.chdescr1 = impianto.imdescri1;
                            chiamate.chdescr2 = impianto.imdescri2;
                            chiamate.chcodcli = impianto.imcodcli;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Errore recupero impianto. " + ex.Message);
                    }

                    using (var scope = new System.Transactions.TransactionScope(System.Transactions.TransactionScopeAsyncFlowOption.Enabled))
                    {
                        this._schedaTecnicoVT.Add(chiamate);

                        // Counts the whole VT table, not only the rows of company ten2.
                        numRighe = await this._schedaTecnicoVT.CountAsync();
                        await _ctxSchedaTecnicoVT.SaveChangesAsync();

                        scope.Complete();
                    }

                    if (numRighe > 0)
                    {
                        e.err_title = "OK";
                        e.err_detail = "Righe 2.";
                        e.err_status_code = "200";
                    }
                    e.chserial = chiamate.chserial;
                    e.chnumero = chiamate.chnumero;
                    e.chcodimp = chiamate.chcodimp;
                    e.chora = chiamate.chora;
                    e.chmin = chiamate.chmin;
                }

                return e;
            }
            catch (DbUpdateException uex)
            {
                // Errors from the save itself. The result holds only the error fields, without
                // chserial or chnumero.
                Chiamate_out err = new Chiamate_out();
                err.err_title = "Errore inserimento";
                err.err_detail = uex.Message;
                err.err_status_code = "500";
                return err;
            }
            catch (Exception ex)
            {
                // Any other exception, such as a serial or number that cannot be parsed in
                // fillChiamateTableInput, gets the same shape with a slightly different title.
                Chiamate_out err = new Chiamate_out();
                err.err_title = "Errore inserimento.";
                err.err_detail = ex.Message;
                err.err_status_code = "500";
                return err;
            }
        }
    }
}
