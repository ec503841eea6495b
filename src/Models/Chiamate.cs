/*
 * Describes one flat row that EF Core reads from a query or view. It carries call fields, the im*
 * address fields, the an* fields, the report strings, six cost amounts and three err_ strings side
 * by side in one object. The class is marked [Keyless], so EF Core never tracks its instances, and
 * SaveChanges cannot insert, update or delete them. ChiamateTable is the keyed shape that shares
 * many of these ch* columns. Nothing here computes or validates anything, and no attribute
 * enforces the lengths in the trailing type notes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace DalnoVia.Models
{
  /// <summary>
  /// With no key, EF Core has nothing to match rows on. Two result rows with identical values still
  /// become two separate objects, and changing a property never reaches the database.
  /// </summary>
  [Keyless]
  public class Chiamate
  {
    // ANAGRAFICA
    public string chcodazi { get; set; } //varchar(5, 0)    
    public string chserial { get; set; } //varchar(10, 0)
    public string chstato { get; set; } //varchar(1, 0)    
    public string chtchiam { get; set; } //varchar(1, 0)
    public DateTime? chdtapp { get; set; } //datetime(23, 3)
    /// <summary>
    /// EF Core uses the property name as the column name by default. Renaming choraaPI, even only
    /// its casing, changes the column EF expects unless a [Column] attribute is added.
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
    /// Unlike the other imindiri fields, imindiri3 is an int?. The query must return an integer or
    /// NULL for it; text in that column cannot be read into this property.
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
    /// The three err_ strings have no [NotMapped], like every other property here. A raw SQL query
    /// that fills this type must therefore return a column for each of them, even if only as NULL,
    /// or EF Core refuses the result.
    /// </summary>
    public string err_title { get; set; }
    public string err_detail { get; set; }
    /// <summary>
    /// err_status_code is held as a string, not a number, so no numeric range or format applies to
    /// it.
    /// </summary>
    public string err_status_code { get; set; }

    //CHIAMTE
    public string chcodese { get; set; } //varchar(4, 0)
    public string chtipo { get; set; } //varchar(1, 0)

    /// <summary>
    /// decimal(10, 0) holds whole numbers of up to 10 digits, at most 9999999999. There is no room
    /// for a fractional part.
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

    public string chstopi { get; set; } //varchar(1, 0)
    /// <summary>
    /// Each date and each int beside it is a separate nullable column, and nothing in the class
    /// ties them together. Any one of them can be null while the others hold values.
    /// </summary>
    public DateTime? chdtass { get; set; } //datetime(23, 3)
    public int? chorass { get; set; } //int(4, 0)
    public int? chminass { get; set; } //int(4, 0)
    public DateTime? chdtchi { get; set; } //datetime(23, 3)
    public int? chorachi { get; set; } //int(4, 0)
    public int? chminchi { get; set; } //int(4, 0)
    public DateTime? chdtlin { get; set; } //datetime(23, 3)
    public int? chorali { get; set; } //int(4, 0)
    public int? chminli { get; set; } //int(4, 0)
    public DateTime? chdtlfi { get; set; } //datetime(23, 3)
    public int? choralf { get; set; } //int(4, 0)
    public int? chminlf { get; set; } //int(4, 0)
    public int? chnrap1 { get; set; } //int(4, 0)
    public string chsrap1 { get; set; } //varchar(1, 0)
    public int? chnrap2 { get; set; } //int(4, 0)
    public string chmodrac { get; set; } //varchar(1, 0)
    public int? chprgann { get; set; } //int(4, 0)
    /// <summary>
    /// decimal(18, 4) allows 18 digits, 4 of them after the point. That leaves at most 14 digits
    /// before it, up to 99999999999999.9999.
    /// </summary>
    [Column(TypeName = "decimal(18, 4)")]
    public decimal? chimpman { get; set; } //decimal(18, 4)
    /// <summary>
    /// decimal(6, 2) tops out at 9999.99. A value such as 15.5 is kept with two decimals as 15.50.
    /// </summary>
    [Column(TypeName = "decimal(6, 2)")]
    public decimal? chperman { get; set; } //decimal(6, 2)

    /// <summary>
    /// The char(1) flags are plain strings with no length attribute, so the class itself does not
    /// stop a longer value.
    /// </summary>
    public string chflstim { get; set; } //char(1)
    public string chfleste { get; set; } //char(1)
    public string chserext { get; set; } //varchar(10, 0)

    //IMPIANTI
    public string imdescri { get; set; } //varchar(50, 0)
    public string imtipoim { get; set; } //varchar(10, 0)
    public string imultamm { get; set; } //varchar(10, 0)
    public string imultdam { get; set; } //varchar(10, 0)
    public string imulttam { get; set; } //varchar(10, 0)
    public string imzonman { get; set; } //varchar(10, 0)
    public string imflpupr { get; set; } //varchar(1, 0)
    public string imzonchi { get; set; } //varchar(10, 0)
    public string imzonsup { get; set; } //varchar(10, 0)
    public DateTime? imdainma { get; set; } //datetime(23, 3)
    public DateTime? imdafima { get; set; } //datetime(23, 3)
    public DateTime? imdatcos { get; set; } //datetime(23, 3)
    public string imteleso { get; set; } //varchar(25, 0)
    public string an_email { get; set; } //varchar(250, 0)
    public string imultcli { get; set; } //varchar(10, 0)
    public string ancodice { get; set; } //varchar(15, 0)
    public string antipcon { get; set; } //varchar(1, 0)

    /// <summary>
    /// The six cost amounts are nullable, so a missing figure reads as null, not 0. C# lifted
    /// arithmetic spreads that null: chiamata + spe_viaggio with 10.5 and null gives null, not
    /// 10.5.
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

    /// <summary>
    /// imazirif and imrefref are plain strings. Their varchar notes, like all the others, are not
    /// checked by the model.
    /// </summary>
    public string imazirif { get; set; }//varchar(30, 0)
    public string imrefref { get; set; }//varchar(20, 0)
  }
}
