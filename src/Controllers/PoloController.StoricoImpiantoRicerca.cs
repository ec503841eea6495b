/*
 * Turns plant-history records into output objects carrying a per-tenant dictionary of labelled
 * details, and serves two GET endpoints: the plant history and a search over job orders or plants.
 * Both endpoints read the tenant from a token claim through getClaimValueByToken and pick a data
 * source by tenant, storing it in a controller field before querying. They load rows with EF Core,
 * apply any remaining filters in memory, and map each row to an output object. Any exception is
 * caught and returned as an object carrying err_title, err_detail and err_status_code, with the
 * matching HTTP status.
 */
using DalnoVia.Models;
using DalnoVia.Models.VT_dbcontext;
using FirebaseAdmin.Messaging;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.CSharp;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using System.CodeDom;
using System.IdentityModel.Tokens.Jwt;
using System.Net.Mail;
using System.Reflection.PortableExecutable;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;

namespace DalnoVia.Controllers
{
    public partial class PoloController : Controller
    {
        #region Riempi Sto_Imp_out
        /// <summary>
        /// Builds one output record from a history row. Only tipo_movimento, articolo and
        /// data_rapportino are copied directly; everything else goes into the dettaglio dictionary
        /// as label/value pairs, and only for the LABSE tenant. Each label is added at most once,
        /// so Dictionary.Add cannot throw on a duplicate key here.
        /// </summary>
        private Sto_Imp_out fillSto_Imp_Out(Sto_Imp i, string tenant)
        {
            Sto_Imp_out s = new Sto_Imp_out();
            // The IsNullOrEmpty guard keeps Trim from running on null, and a whitespace-only value
            // ends up as an empty string after the trim.
            s.tipo_movimento = !string.IsNullOrEmpty(i.tipo_movimento) ? i.tipo_movimento.Trim() : string.Empty;
            s.articolo = (!string.IsNullOrEmpty(i.articolo) ? i.articolo.Trim() : string.Empty);
            s.data_rapportino = i.data_rapportino;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            // The tenant match is exact and case-sensitive. LORMEDEX, CALVEBEX, DISCO, VELRIDOR
            // and any tenant not listed leave the dictionary empty.
            switch (tenant)
            {
                case "LORMEDEX":
                    break;
                case "CALVEBEX":
                    break;
                case "LABSE":
                    // Each field check rejects null and empty values with IsNullOrEmpty and
                    // whitespace-only values with the trimmed comparison. For example, "  " adds
                    // nothing, while " A12 " adds "A12".
                    if (!string.IsNullOrEmpty(i.codimp) && !i.codimp.Trim().Equals(string.Empty))
                    {
                        dic.Add("Codice Impianto", i.codimp.Trim());
                    }
                    if (!string.IsNullOrEmpty(i.desc_impianto) && !i.desc_impianto.Trim().Equals(string.Empty))
                    {
                        dic.Add("Descrizione impianto", i.desc_impianto.Trim());
                    }

                    // The address line is built only when the street itself is non-blank; type,
                    // number, internal and staircase are optional parts. Example: tipo "Via",
                    // street "Roma", number 12, num2 "3" and scala "B" give "Via Roma ,12 Int: 3
                    // Scala: B". With no type, the text starts with a space (" Roma").
                    if (!string.IsNullOrEmpty(i.indirizzo) && !i.indirizzo.Trim().Equals(string.Empty))
                    {
                        StringBuilder indirizzo = new StringBuilder();
                        string spazio = string.Empty;
                        string tipoindirizzo = !string.IsNullOrEmpty(i.indirizzo_tipo) ? i.indirizzo_tipo.Trim() : string.Empty;
                        string indirizzoimpianto = !string.IsNullOrEmpty(i.indirizzo) ? i.indirizzo.Trim() : string.Empty;
                        string numeroindirizzo = string.Empty;
                        // The number is nullable, and zero or negative values are omitted, so
                        // number 0 produces no ",0" part.
                        if (i.indirizzo_num != null)
                        {
                            numeroindirizzo = i.indirizzo_num > 0 ? i.indirizzo_num.ToString().Trim() : string.Empty;
                        }
                        string intind = !string.IsNullOrEmpty(i.indirizzo_num2) ? i.indirizzo_num2.Trim() : string.Empty;
                        string scala = !string.IsNullOrEmpty(i.indirizzo_scala) ? i.indirizzo_scala.Trim() : string.Empty;
                        if(!string.IsNullOrEmpty(tipoindirizzo))
                        {
                            indirizzo.Append(tipoindirizzo);
                        }
                        if (!string.IsNullOrEmpty(indirizzoimpianto))
                        {
                            indirizzo.Append(" " + indirizzoimpianto);
                        }
                        if (!string.IsNullOrEmpty(numeroindirizzo))
                        {
                            indirizzo.Append(" ," + numeroindirizzo);
                        }
                        if (!string.IsNullOrEmpty(intind))
                        {
                            indirizzo.Append(" Int: " + intind);
                        }
                        if (!string.IsNullOrEmpty(scala))
                        {
                            indirizzo.Append(" Scala: " + scala);
                        }
                        dic.Add("Indirizzo imp", indirizzo.ToString());
                    }
                    if (!string.IsNullOrEmpty(i.codice_tecnico) && !i.codice_tecnico.Trim().Equals(string.Empty))
                    {
                        dic.Add("Codice tecnico", i.codice_tecnico.Trim());
                    }
                    if (!string.IsNullOrEmpty(i.desc_tecnico) && !i.desc_tecnico.Trim().Equals(string.Empty))
                    {
                        dic.Add("Descrizione tecnico", i.desc_tecnico.Trim());
                    }
                    if (!string.IsNullOrEmpty(i.seriale_rapportino) && !i.seriale_rapportino.Trim().Equals(string.Empty))
                    {
                        dic.Add("Seriale rapportino", i.seriale_rapportino.Trim());
                    }
                    // The date is added only when present and is formatted with its parameterless
                    // ToString.
                    if (i.data_rapportino!= null)
                    {
                        dic.Add("Data rapportino", i.data_rapportino.Value.ToString());
                    }
                    if (!string.IsNullOrEmpty(i.magazzino) && !i.magazzino.Trim().Equals(string.Empty))
                    {
                        dic.Add("Codice magazzino", i.magazzino.Trim());
                    }
                    // Adds a human-readable label for the movement code; the raw trimmed code is
                    // also kept in s.tipo_movimento.
                    if(!string.IsNullOrEmpty(i.tipo_movimento) && !i.tipo_movimento.Trim().Equals(string.Empty))
                    {
                        string operazione = string.Empty;
                        // The switch uses the trimmed value, so "E " matches E. Any code other
                        // than E, A or S still adds "Operazione" with an empty string.
                        switch(i.tipo_movimento.Trim())
                        {
                            case "E" : operazione = "Eliminato da impianto";
                                break;
                            case "A" : operazione = "Aggiunto a impianto";
                                break;
                            case "S" : operazione = "Sostituito a impianto";
                                break;
                        }
                        dic.Add("Operazione",operazione);
                    }
                    if (!string.IsNullOrEmpty(i.articolo) && !i.articolo.Trim().Equals(string.Empty))
                    {
                        dic.Add("Codice articolo", i.articolo.Trim());
                    }
                    if (!string.IsNullOrEmpty(i.desc_art) && !i.desc_art.Trim().Equals(string.Empty))
                    {
                        dic.Add("Descrizione articolo", i.desc_art.Trim());
                    }
                    if (!string.IsNullOrEmpty(i.codlotto) && !i.codlotto.Trim().Equals(string.Empty))
                    {
                        dic.Add("Codice lotto", i.codlotto.Trim());
                    }
                    if (!string.IsNullOrEmpty(i.matricola) && !i.matricola.Trim().Equals(string.Empty))
                    {
                        dic.Add("Matricola", i.matricola.Trim());
                    }
                    // Quantity and price are shown only when strictly positive. A null, zero or
                    // negative value is left out, so quantita 3 adds "Qta" = "3" while 0 adds
                    // nothing.
                    if (i.quantita != null)
                    {
                        if (i.quantita.Value > 0)
                        {
                            dic.Add("Qta", i.quantita.Value.ToString());
                        }
                    }
                    if (i.prezzo != null)
                    {
                        if (i.prezzo.Value > 0)
                        {
                            dic.Add("Prezzo", i.prezzo.Value.ToString());
                        }
                    }
                    if (!string.IsNullOrEmpty(i.note) && !i.note.Trim().Equals(string.Empty))
                    {
                        dic.Add("Note intervento", i.note.Trim());
                    }
                    // When called from storico_impianto, this value matches the tenant, because
                    // that query keeps only rows whose azienda_impianto equals the tenant.
                    if (!string.IsNullOrEmpty(i.azienda_impianto) && !i.azienda_impianto.Trim().Equals(string.Empty))
                    {
                        dic.Add("Azienda", i.azienda_impianto.Trim());
                    }
                    break;
                case "DISCO":
                    break;
                case "VELRIDOR":
                    break;
                    
            }
            // dettaglio is always assigned a dictionary, possibly empty, never null.
            s.dettaglio = dic;
            return s;

        }
        #endregion
        #region storico impianto 
        /// <summary>
        /// Returns the history of plant movements for the token's tenant, optionally narrowed to
        /// one plant code. The data source is chosen by getStoricoImpiantoByTenant and stored in
        /// _sto_imp before it is queried.
        /// </summary>
        [HttpGet("storico_impianto")]
        public async Task<ActionResult<IEnumerable<Sto_Imp_out>>> storico_impianto(string token, string codimp)
        {
            try
            {
                string tenant = getClaimValueByToken(token, "tenant");
                string cod = getClaimValueByToken(token, "tccodice");
                _sto_imp = getStoricoImpiantoByTenant(tenant);

                // The tenant predicate runs in the database query. The codimp filter runs in
                // memory afterwards, so the whole tenant history is loaded first. The code match
                // uses Equals, so it is exact and case-sensitive, unlike the substring search in
                // ricerca_commessa_impianto. A null or empty codimp returns the full tenant
                // history.
                List<Sto_Imp> listaStorico = await _sto_imp.Where(t => t.azienda_impianto != null && t.azienda_impianto.Equals(tenant)).ToListAsync();
                if (!string.IsNullOrEmpty(codimp))
                {
                    listaStorico = listaStorico.Where(t =>t.codimp!=null && t.codimp.Equals(codimp)).ToList();
                }
                List<Sto_Imp_out> lista = new List<Sto_Imp_out>();
                foreach (Sto_Imp i in listaStorico )
                {
                    // The tenant from the token is passed along, so only LABSE rows get a filled
                    // detail dictionary.
                    Sto_Imp_out s = fillSto_Imp_Out(i, tenant);
                    lista.Add(s);
                }
                return StatusCode(200, lista);
            }
            catch (Exception ex)
            {
                // Any failure, including one while reading the token claims, returns status 500
                // with a single Sto_Imp_out object instead of a list.
                Sto_Imp_out v = new Sto_Imp_out();
                v.err_title = "Errore in Storico impianto";
                v.err_detail = ex.Message;
                v.err_status_code = "500";
                return StatusCode(500, v);
            }

        }
        #endregion
        #region ricerca commessa impianto
        /// <summary>
        /// tipo 1 searches job orders, tipo 2 searches plants, and any other value returns 400
        /// without reading the token. Every outcome returns a list; on error, the list holds the
        /// error object uscita.
        /// </summary>
        [HttpGet("ricerca_commessa_impianto")]
        public async Task<ActionResult<IEnumerable<Output_Ricerca>>> ricerca_commessa_impianto(int tipo, string token, string codimp, string indirizzo_imp, string cli, string comm)
        {
            Output_Ricerca uscita = new Output_Ricerca();
            int sc = 200;
            List<Output_Ricerca> lis = new List<Output_Ricerca>();
            switch (tipo)
            {
                //commesse
                case 1:
                    try
                    {
                        string tenant = getClaimValueByToken(token, "tenant");
                        // The VIRTU tenant reads job orders from a separate context and filters
                        // them in the query by the tenant2 claim compared with lacodazi. Other
                        // tenants use the set returned by getCommesseByTenant.
                        if (tenant.Equals("VIRTU"))
                        {
                            string lacodazi = getClaimValueByToken(token, "tenant2");
                            _VT_Commesse = _VT_Comm.Comm;
                            List<CommesseVT> listaComm = await _VT_Commesse.Where(t => t.lacodazi.Equals(lacodazi)).ToListAsync();
                            // The filters combine with AND. The plant code uses case-sensitive
                            // Contains, while address, client and job order compare both sides in
                            // upper case. For example, cli "ros" matches andescri "Rossi Srl"
                            // because "ROSSI SRL" contains "ROS".
                            if (!string.IsNullOrEmpty(codimp))
                            {
                                listaComm = listaComm.Where(t => t.imcodimp != null && t.imcodimp.Contains(codimp)).ToList();
                            }
                            if (!string.IsNullOrEmpty(indirizzo_imp))
                            {
                                listaComm = listaComm.Where(t => t.imindiri2 != null && t.imindiri2.ToUpper().Contains(indirizzo_imp.ToUpper())).ToList();
                            }
                            if (!string.IsNullOrEmpty(cli))
                            {
                                listaComm = listaComm.Where(t => t.andescri != null && t.andescri.ToUpper().Contains(cli.ToUpper())).ToList();
                            }
                            if (!string.IsNullOrEmpty(comm))
                            {
                                listaComm = listaComm.Where(t => t.lacodcom != null && t.lacodcom.ToUpper().Contains(comm.ToUpper())).ToList();
                            }
                            // At most 300 rows are kept after filtering. No ordering is applied,
                            // so which 300 are kept follows the order the query returned.
                            listaComm = listaComm.Take(300).ToList();
                            foreach (CommesseVT i in listaComm)
                            {
                                Output_Ricerca o = fillOutputRicercaVT(i);
                                lis.Add(o);
                            }
                            sc = 200;
                            // This break leaves the switch from inside the try, so the non-VIRTU
                            // path below is skipped.
                            break;
                        }
                        _comm = getCommesseByTenant(tenant);

                        // This query has no predicate, so every row from the selected set is
                        // loaded before the in-memory filters run.
                        List<Commessa> lista = await _comm.ToListAsync();
                        if (!string.IsNullOrEmpty(codimp))
                        {
                            lista = lista.Where(t => t.imcodimp != null && t.imcodimp.Contains(codimp)).ToList();
                        }
                        if (!string.IsNullOrEmpty(indirizzo_imp))
                        {
                            lista = lista.Where(t => t.imindiri2 != null && t.imindiri2.ToUpper().Contains(indirizzo_imp.ToUpper())).ToList();
                        }
                        if (!string.IsNullOrEmpty(cli))
                        {
                            lista = lista.Where(t => t.andescri != null && t.andescri.ToUpper().Contains(cli.ToUpper())).ToList();
                        }
                        if (!string.IsNullOrEmpty(comm))
                        {
                            lista = lista.Where(t => t.lacodcom != null && t.lacodcom.ToUpper().Contains(comm.ToUpper())).ToList();
                        }
                        lista = lista.Take(300).ToList();
                        foreach (Commessa i in lista)
                        {
                            Output_Ricerca o = fillOutputRicerca(i);
                            lis.Add(o);
                        }
                        sc = 200;
                    }
                    catch (Exception ex)
                    {
                        // If mapping throws partway through the loop, lis already holds the rows
                        // mapped so far, and the error object is appended after them.
                        uscita.err_title = "Errore in ricerca_impianti_chiamata.";
                        uscita.err_detail = ex.Message;
                        uscita.err_status_code = "500";
                        sc = 500;
                        lis.Add(uscita);
                    }
                    break;

                //impianti
                case 2:
                    try
                    {
                        string tenant = getClaimValueByToken(token, "tenant");
                        if (tenant.Equals("VIRTU"))
                        {
                            string lacodazi = getClaimValueByToken(token, "tenant2");
                            // For VIRTU plants, the company filter uses the tenant2 claim in the
                            // query. Only the plant code and address filters apply in this branch;
                            // cli and comm are ignored.
                            List<Impianto> listaImpi = await _VT_impia.Impia.Where(t => t.imcodazi != null && t.imcodazi.Equals(lacodazi)).ToListAsync();
                            if (!string.IsNullOrEmpty(codimp))
                            {
                                listaImpi = listaImpi.Where(t => t.imcodimp != null && t.imcodimp.Contains(codimp)).ToList();
                            }
                            if (!string.IsNullOrEmpty(indirizzo_imp))
                            {
                                listaImpi = listaImpi.Where(t => t.imindiri2 != null && t.imindiri2.ToUpper().Contains(indirizzo_imp.ToUpper())).ToList();
                            }
                            listaImpi = listaImpi.Take(300).ToList();
                            foreach (Impianto i in listaImpi)
                            {
                                Output_Ricerca o = fillOutputRicercaByImpianto(i);
                                lis.Add(o);
                            }
                            sc = 200;
                            break;
                        }
                        _impianto = getImpiantiByTenant(tenant);

                        // Other tenants filter plants in the query where imcodazi equals the
                        // tenant claim itself. The in-memory filters and the 300-row cap then work
                        // as in the VIRTU branch.
                        List<Impianto> lista = await _impianto.Where(t => t.imcodazi != null && t.imcodazi.Equals(tenant)).ToListAsync();
                        if (!string.IsNullOrEmpty(codimp))
                        {
                            lista = lista.Where(t => t.imcodimp != null && t.imcodimp.Contains(codimp)).ToList();
                        }
                        if (!string.IsNullOrEmpty(indirizzo_imp))
                        {
                            lista = lista.Where(t => t.imindiri2 != null && t.imindiri2.ToUpper().Contains(indirizzo_imp.ToUpper())).ToList();
                        }
                        lista = lista.Take(300).ToList();
                        foreach (Impianto i in lista)
                        {
                            Output_Ricerca o = fillOutputRicercaByImpianto(i);
                            lis.Add(o);
                        }
                        sc = 200;
                    }
                    catch (Exception ex)
                    {
                        uscita.err_title = "Errore in ricerca impianti.";
                        uscita.err_detail = ex.Message;
                        uscita.err_status_code = "500";
                        sc = 500;
                        lis.Add(uscita);
                    }
                    break;
                // Any tipo other than 1 or 2 ends here with status 400 and one error entry.
                default:
                    uscita.err_title = "Errore in ricerca_commessa_impianto.";
                    uscita.err_detail = "Tipo Ricerca non corretto";
                    uscita.err_status_code = "400";
                    sc = 400;
                    lis.Add(uscita);
                    break;
            }

            // sc starts at 200 and is changed only by the error paths, so the status code and list
            // are returned together from this single exit.
            return StatusCode(sc, lis);
        }
        #endregion
    }
}
