/*
 * Shapes a call for output. Its first groups repeat Chiamate's properties name for name, including
 * the choraaPI casing and the err_ strings. Chiamate's IMPIANTI block is replaced here by the
 * altri dictionary, the six cost amounts and further strings such as indirizzo_stampa,
 * impianto_list and the job-order *_str fields. The class is marked [Keyless], so when EF Core
 * maps it, instances are read-only and never tracked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
  /// <summary>
  /// Without a key, EF Core has no identity for these rows, and changes to an instance are never
  /// saved.
  /// </summary>
  [Keyless]
  public class Chiamate_out
  {
    // ANAGRAFICA
    public string chcodazi { get; set; } //varchar(5, 0)    
    public string chserial { get; set; } //varchar(10, 0)
    public string chstato { get; set; } //varchar(1, 0)    
    public string chtchiam { get; set; } //varchar(1, 0)
    public DateTime? chdtapp { get; set; } //datetime(23, 3)
    /// <summary>
    /// choraaPI is spelled exactly as in Chiamate, so copying between the two classes by property
    /// name pairs it correctly.
    /// </summary>
    public int? choraaPI { get; set; } //int(4, 10)  
    public int? chminapi { get; set; } //int(4, 10)            
    public string chnote { get; set; } //text
    public string chcodimp { get; set; } //varchar(20, 0)
    public string csdescr { get; set; } //varchar(50, 0)    
    public string antelefo { get; set; } //varchar(18, 0)
    public string andescri { get; set; } //varchar(50, 0)
    public string imindiri1 { get; set; } //varchar(50, 0)
    public string imindiri2 { get; set; } //varchar(50, 0)
    /// <summary>
    /// As in Chiamate, imindiri3 is an int? among string address fields. It only takes an integer
    /// or null.
    /// </summary>
    public int? imindiri3 { get; set; } //int(4, 10)
    public string imindiri4 { get; set; } //varchar(10, 0)
    public string imindiri5 { get; set; } //varchar(30, 0)
    public string imlocali { get; set; } //varchar(50, 0)
    public string imcodcap { get; set; } //varchar(12, 0)
    public string imcomune { get; set; } //varchar(8, 0)
    public string improvin { get; set; } //varchar(2, 0)
    public string imcodnaz { get; set; } //varchar(3, 0)
    public string immatric { get; set; } //varchar(1, 0)
    public string imnumimp { get; set; } //varchar(1, 0)
    public string imubicaz { get; set; } //char(1)
    public string tcdescri { get; set; } //varchar(30, 0)
    public string tccodice { get; set; } //varchar(1, 0)

    //Ris
    public string ser_rapp_ic { get; set; } //varchar(1, 10100)
    public string tipo_rapp_ic { get; set; } //varchar(1, 10100)
    public string ic { get; set; } //varchar(1, 10100)
    public string ser_rapp_rif { get; set; } //varchar(1, 0)
    public string tipo_rapp_rif { get; set; } //varchar(1, 0)
    public string rif { get; set; } //varchar(1, 0)
    public string ser_rapp_chiu { get; set; } //varchar(1, 0)
    public string tipo_rapp_chiu { get; set; } //varchar(1, 0)
    public string ser_buono_chiu { get; set; } //varchar(1, 0)

    /// <summary>
    /// The three err_ strings match those on Chiamate and ChiamateTableOut by name and type. All
    /// three are text.
    /// </summary>
    public string err_title { get; set; }
    public string err_detail { get; set; }
    public string err_status_code { get; set; }

    //CHIAMTE
    public string chcodese { get; set; } //varchar(4, 0)
    public string chtipo { get; set; } //varchar(1, 0)

    /// <summary>
    /// decimal(10, 0) keeps chnumero a whole number of at most 10 digits.
    /// </summary>
    [Column(TypeName = "decimal(10, 0)")]
    public decimal? chnumero { get; set; } //decimal(10, 0)    
    public DateTime? chdata { get; set; } //datetime(23, 3)
    public int? chora { get; set; } //int(4, 0)
    public int? chmin { get; set; } //int(4, 0)
    public int? chopass { get; set; } //int(4, 0)
    public int? chopchi { get; set; } //int(4, 0)
    public string chaziimp { get; set; } //varchar(5, 0)
    public int? choraapf { get; set; } //int(4, 0)
    public int? chminapf { get; set; } //int(4, 0)
    public string chrifer { get; set; } //varchar(20, 0)
    public string chtelef { get; set; } //varchar(18, 0)
    public string chcodseg { get; set; } //varchar(1, 0)

    //Altri
    public Dictionary<string, string> altri { get; set; }
    /// <summary>
    /// ancodice is a plain string, with no length attribute behind its trailing note.
    /// </summary>
    public string ancodice { get; set; } //varchar(1, 0)

    /// <summary>
    /// The cost amounts keep Chiamate's decimal(18, 4) type, so values copied across keep all four
    /// decimals.
    /// </summary>
    [Column(TypeName = "decimal(18, 4)")]
    public decimal? chiamata { get; set; }//decimal(18, 4)
    [Column(TypeName = "decimal(18, 4)")]
    public decimal? spe_viaggio { get; set; }//decimal(18, 4)
    [Column(TypeName = "decimal(18, 4)")]
    public decimal? costo_ordinario { get; set; }//decimal(18, 4)
    [Column(TypeName = "decimal(18, 4)")]
    public decimal? costo_notturno { get; set; }//decimal(18, 4)
    [Column(TypeName = "decimal(18, 4)")]
    public decimal? costo_straordinario { get; set; }//decimal(18, 4)
    [Column(TypeName = "decimal(18, 4)")]
    public decimal? costo_festivo { get; set; }//decimal(18, 4)

    public string imazirif { get; set; }//varchar(30, 0)
    public string imrefref { get; set; }//varchar(20, 0)
    /// <summary>
    /// indirizzo_stampa is a single string, and its varchar note is not enforced.
    /// </summary>
    public string indirizzo_stampa { get; set; }//varchar(20, 0)

    /// <summary>
    /// impianto_list is one string, not a collection, so several values must be packed into text to
    /// fit it.
    /// </summary>
    public string impianto_list { get; set; }//varchar(20, 0)
    public string riferimento_impianto { get; set; }//varchar(20, 0)

    // Job-order data of a call opened on a job order (chiamata/inserisci).
    public string ht_str { get; set; }
    /// <summary>
    /// The nine *_str fields and anIsTipo are all strings. Numbers or dates put into them are
    /// stored as text and are neither checked nor converted here.
    /// </summary>
    public string val_str { get; set; }
    public string t_str { get; set; }
    public string c_str { get; set; }
    public string a_str { get; set; }
    public string d_str { get; set; }
    public string q_str { get; set; }
    public string tr_str { get; set; }
    public string coa_str { get; set; }
    public string anIsTipo { get; set; }
  }
}
