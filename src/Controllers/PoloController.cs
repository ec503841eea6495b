/*
 * Declares the data-access state of the API controller routed at "api/Polo", because the
 * [controller] token is the class name without its "Controller" suffix. The state is one Entity
 * Framework Core context per company and table kind, grouped by table kind, plus DbSet properties
 * typed by entity rather than by company. The context fields are readonly, so they can be assigned
 * only while the controller is being constructed. The DbSet properties, the configuration row and
 * the two code strings are writable, so they can be pointed at one company's data afterwards. Two
 * computed properties recover the owning DbContext from whichever call-table set is currently
 * assigned.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using DalnoVia.Models;
using DalnoVia.Models.Discovery_dbcontext;
using DalnoVia.Models.Priroza_dbcontext;
using DalnoVia.Models.Telvelio_dbcontext;
using DalnoVia.Models.Lift_web_dbcontext;
using DalnoVia.Models.Quanevo_dbcontext;
using DalnoVia.Models.Evredex_dbcontext;
using DalnoVia.Models.Velridor_dbcontext;
using DalnoVia.Models.Security_dbcontext;
using DalnoVia.Models.Sicilia_dbcontext;
using DalnoVia.Models.DORLELIO_dbcontext;
using DalnoVia.Models.Obvovik_dbcontext;
using DalnoVia.Models.Valrano_dbcontext;
using DalnoVia.Models.Zalvonor_dbcontext;
using DalnoVia.Models.VT_dbcontext;
using Cronos;
using FirebaseAdmin.Messaging;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Renci.SshNet;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Security.Claims;

namespace DalnoVia.Controllers
{
    /// <summary>
    /// Controller del servizio svc_polo
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public partial class PoloController : Controller
    {
        /// <summary>
        /// A DbContext, so what it reads comes from a database; it is distinct from _configuration,
        /// which is the host's IConfiguration assembled from its configuration providers.
        /// </summary>
        private readonly ConfigurazioniDbContext _config;
        private readonly IConfiguration _configuration;

        /// <summary>
        /// It carries no company prefix, unlike every context declared after it, so one instance
        /// serves all companies.
        /// </summary>
        private readonly TokenDbContext _tokens;

        /// <summary>
        /// Technician contexts, one per company. The type names the company's database. In field
        /// names, _LW_ pairs with the LIFT_WEB types and _Sys_ with the SECURITY types everywhere
        /// in this class, and _Telvelio_ pairs with BRIROVIA.
        /// </summary>
        private readonly CALVEBEX_TECNICIDbContext _Calvebex_tecnici;

        private readonly LORMEDEX_TECNICIDbContext _Lormedex_tecnici;
        private readonly SICILIA_TECNICIDbContext _Sicilia_tecnici;
        private readonly DISCO_TECNICIDbContext _Disco_tecnici;
        private readonly VELRIDOR_TECNICIDbContext _Velridor_tecnici;
        /// <summary>
        /// Valrano's technician context is in this group, but Valrano is absent from the report,
        /// call, closure, take-in-charge and scheduled-maintenance groups below. VT likewise
        /// appears here and is otherwise served only by the VT_ contexts further down.
        /// </summary>
        private readonly VALRANO_TECNICIDbContext _Valrano_tecnici;
        /// <summary>
        /// The _Telvelio_ fields hold BRIROVIA_ context types in every group where they appear.
        /// </summary>
        private readonly BRIROVIA_TECNICI_Dbcontext _Telvelio_tecnici;
        private readonly QUANEVO_TECNICI_Dbcontext _Quanevo_tecnici;
        private readonly OBVOVIK_TECNICI_DbContext _Obvovik_tecnici;
        private readonly DORLELIO_TECNICI_DbContext _Dorlelio_tecnici;
        /// <summary>
        /// _VT_tecnici and _VT_tec further down are both declared with VT_TECNICI_DbContext.
        /// </summary>
        private readonly VT_TECNICI_DbContext _VT_tecnici;
        private readonly LIFT_WEB_TECNICIDbContext _LW_tecnici;
        private readonly BELRITRO_TECNICIDbContext _Belritro_tecnici;
        private readonly SECURITY_TECNICI_DbContext _Sys_tecnici;

        /// <summary>
        /// Report contexts for twelve companies: the technician group's companies except Valrano
        /// and VT. Each type carries the RAPP_NEW name that the entity-typed set _rapp_new also
        /// uses.
        /// </summary>
        private readonly CALVEBEX_RAPP_NEWDbContext _Calvebex_rapp;
        private readonly LORMEDEX_RAPP_NEWDbContext _Lormedex_rapp;
        private readonly SICILIA_RAPP_NEWDbContext _Sicilia_rapp;
        private readonly DISCO_RAPP_NEWDbContext _Disco_rapp;
        private readonly VELRIDOR_RAPP_NEWDbContext _Velridor_rapp;
        private readonly BRIROVIA_RAPP_NEW_Dbcontext _Telvelio_rapp;
        private readonly QUANEVO_RAPP_NEW_Dbcontext _Quanevo_rapp;
        private readonly OBVOVIK_RAPP_NEW_DbContext _Obvovik_rapp;
        private readonly DORLELIO_RAPP_NEW_DbContext _Dorlelio_rapp;
        private readonly LIFT_WEB_RAPP_NEWDbContext _LW_rapp;
        private readonly BELRITRO_RAPP_NEWDbContext _Belritro_rapp;
        private readonly SECURITY_RAPP_NEW_DbContext _Sys_rapp;

        /// <summary>
        /// Call contexts for the same twelve companies as the report group, in the same order.
        /// </summary>
        private readonly CALVEBEX_CHIAMATEDbContext _Calvebex_calltec;
        private readonly LORMEDEX_CHIAMATEDbContext _Lormedex_calltec;
        private readonly SICILIA_CHIAMATEDbContext _Sicilia_calltec;
        private readonly DISCO_CHIAMATEDbContext _Disco_calltec;
        private readonly VELRIDOR_CHIAMATEDbContext _Velridor_calltec;
        private readonly BRIROVIA_CHIAMATE_Dbcontext _Telvelio_calltec;
        private readonly QUANEVO_CHIAMATE_Dbcontext _Quanevo_calltec;
        private readonly OBVOVIK_CHIAMATE_DbContext _Obvovik_calltec;
        private readonly DORLELIO_CHIAMATE_DbContext _Dorlelio_calltec;
        private readonly LIFT_WEB_CHIAMATEDbContext _LW_calltec;
        private readonly BELRITRO_CHIAMATE_DbContext _Belritro_calltec;
        private readonly SECURITY_CHIAMATEDbContext _Sys_calltec;

        /// <summary>
        /// Closure contexts, again for the same twelve companies; the entity-typed counterpart is
        /// _chiusure.
        /// </summary>
        private readonly CALVEBEX_CHIUSUREDbContext _Calvebex_chiu;
        private readonly LORMEDEX_CHIUSUREDbContext _Lormedex_chiu;
        private readonly SICILIA_CHIUSUREDbContext _Sicilia_chiu;
        private readonly DISCO_CHIUSUREDbContext _Disco_chiu;
        private readonly VELRIDOR_CHIUSUREDbContext _Velridor_chiu;
        private readonly BRIROVIA_CHIUSURE_Dbcontext _Telvelio_chiu;
        private readonly QUANEVO_CHIUSURE_Dbcontext _Quanevo_chiu;
        private readonly OBVOVIK_CHIUSURE_DbContext _Obvovik_chiu;
        private readonly DORLELIO_CHIUSURE_DbContext _Dorlelio_chiu;
        private readonly LIFT_WEB_CHIUSUREDbContext _LW_chiu;
        private readonly BELRITRO_CHIUSUREDbContext _Belritro_chiu;
        private readonly SECURITY_CHIUSURE_DbContext _Sys_chiu;

        /// <summary>
        /// Take-in-charge contexts for the same twelve companies.
        /// </summary>
        private readonly CALVEBEX_PRESEDbContext _Calvebex_prese;
        private readonly LORMEDEX_PRESEDbContext _Lormedex_prese;
        private readonly SICILIA_PRESEDbContext _Sicilia_prese;
        private readonly DISCO_PRESEDbContext _Disco_prese;
        private readonly VELRIDOR_PRESEDbContext _Velridor_prese;
        private readonly BRIROVIA_PRESE_Dbcontext _Telvelio_prese;
        private readonly QUANEVO_PRESE_Dbcontext _Quanevo_prese;
        private readonly OBVOVIK_PRESE_DbContext _Obvovik_prese;
        /// <summary>
        /// From this group on, the DORLELIO fields use the upper-case prefix _DORLELIO_, while the
        /// groups above and the call-table group below use _Dorlelio_. Search for both spellings
        /// when changing that company.
        /// </summary>
        private readonly DORLELIO_PRESE_DbContext _DORLELIO_prese;
        private readonly LIFT_WEB_PRESEDbContext _LW_prese;
        private readonly BELRITRO_PRESEDbContext _Belritro_prese;
        private readonly SECURITY_PRESE_DbContext _Sys_prese;

        /// <summary>
        /// Scheduled-maintenance contexts for the same twelve companies; _manutprog is the matching
        /// entity-typed set.
        /// </summary>
        private readonly CALVEBEX_MANPROG_TECDbContext _Calvebex_mp;
        private readonly LORMEDEX_MANPROG_TECDbContext _Lormedex_mp;
        private readonly SICILIA_MANPROG_TECDbContext _Sicilia_mp;
        private readonly DISCO_MANPROG_TECDbContext _Disco_mp;
        private readonly VELRIDOR_MANPROG_TECDbContext _Velridor_mp;
        private readonly BRIROVIA_MANPROG_TEC_Dbcontext _Telvelio_mp;
        private readonly QUANEVO_MANPROG_TEC_Dbcontext _Quanevo_mp;
        private readonly OBVOVIK_MANPROG_TEC_DbContext _Obvovik_mp;
        private readonly DORLELIO_MANPROG_TEC_DbContext _DORLELIO_mp;
        private readonly LIFT_WEB_MANPROG_TECDbContext _LW_mp;
        private readonly BELRITRO_MANPROG_TECDbContext _Belritro_mp;
        private readonly SECURITY_MANPROG_TECDbContext _Sys_mp;

        /// <summary>
        /// This group and the four after it (component tables, balances, warehouse movements and
        /// warehouses) all cover the same seven companies: Sicilia, Disco, Obvovik, DORLELIO, Lift
        /// Web, Belritro and Security.
        /// </summary>
        private readonly SICILIA_COMPO_IMPIADbContext _Sicilia_comp;
        private readonly DISCO_COMPO_IMPIADbContext _Disco_comp;
        private readonly OBVOVIK_COMPO_IMPIA_DbContext _Obvovik_comp;
        private readonly DORLELIO_COMPO_IMPIA_DbContext _DORLELIO_comp;
        private readonly LIFT_WEB_COMPO_IMPIADbContext _LW_comp;
        private readonly BELRITRO_COMPO_IMPIADbContext _Belritro_comp;
        private readonly SECURITY_COMPO_IMPIA_DbContext _Sys_comp;

        /// <summary>
        /// The _TABLE contexts pair with the plain component contexts above; the entity-typed sets
        /// _compo and _compoTable keep the same split.
        /// </summary>
        private readonly SICILIA_COMPO_IMPIA_TABLEDbContext _Sicilia_compTable;
        private readonly DISCO_COMPO_IMPIA_TABLEDbContext _Disco_compTable;
        private readonly OBVOVIK_COMPO_IMPIA_TABLE_DbContext _Obvovik_compTable;
        private readonly DORLELIO_COMPO_IMPIA_TABLE_DbContext _DORLELIO_compTable;
        private readonly LIFT_WEB_COMPO_IMPIA_TABLEDbContext _LW_compTable;
        private readonly BELRITRO_COMPO_IMPIA_TABLEDbContext _Belritro_compTable;
        private readonly SECURITY_COMPO_IMPIA_TABLE_DbContext _Sys_compTable;

        /// <summary>
        /// Balance contexts for the seven companies of the component group; _saldi is typed
        /// Saldiart to match.
        /// </summary>
        private readonly SICILIA_SALDIARTDbContext _Sicilia_saldi;
        private readonly DISCO_SALDIARTDbContext _Disco_saldi;
        private readonly OBVOVIK_SALDIART_DbContext _Obvovik_saldi;
        private readonly DORLELIO_SALDIART_DbContext _DORLELIO_saldi;
        private readonly LIFT_WEB_SALDIARTDbContext _LW_saldi;
        private readonly BELRITRO_SALDIARTDbContext _Belritro_saldi;
        private readonly SECURITY_SALDIART_DbContext _Sys_saldi;

        /// <summary>
        /// The MAG_NEW and MAGAZZINI groups are separate contexts per company, with _mag and
        /// _magazzini as their entity-typed sets.
        /// </summary>
        private readonly SICILIA_MAG_NEWDbContext _Sicilia_mag;
        private readonly DISCO_MAG_NEWDbContext _Disco_mag;
        private readonly OBVOVIK_MAG_NEW_DbContext _Obvovik_mag;
        private readonly DORLELIO_MAG_NEW_DbContext _DORLELIO_mag;
        private readonly LIFT_WEB_MAG_NEWDbContext _LW_mag;
        private readonly BELRITRO_MAG_NEWDbContext _Belritro_mag;
        private readonly SECURITY_MAG_NEW_DbContext _Sys_mag;

        private readonly SICILIA_MAGAZZINIDbContext _Sicilia_magazzini;
        private readonly DISCO_MAGAZZINIDbContext _Disco_magazzini;
        private readonly OBVOVIK_MAGAZZINI_DbContext _Obvovik_magazzini;
        private readonly DORLELIO_MAGAZZINI_DbContext _DORLELIO_magazzini;
        private readonly LIFT_WEB_MAGAZZINIDbContext _LW_magazzini;
        private readonly BELRITRO_MAGAZZINIDbContext _Belritro_magazzini;
        private readonly SECURITY_MAGAZZINI_DbContext _Sys_magazzini;

        /// <summary>
        /// This group covers twelve companies, like the report, call, closure and take-in-charge groups
        /// above it.
        /// </summary>
        private readonly SICILIA_STO_RAPPDbContext _Sicilia_sto_rapp;
        private readonly DISCO_STO_RAPPDbContext _Disco_sto_rapp;
        private readonly CALVEBEX_STO_RAPPDbContext _Calvebex_sto_rapp;
        private readonly LORMEDEX_STO_RAPPDbContext _Lormedex_sto_rapp;
        private readonly VELRIDOR_STO_RAPPDbContext _Velridor_sto_rapp;
        private readonly BRIROVIA_STO_RAPP_Dbcontext _Telvelio_sto_rapp;
        private readonly QUANEVO_STO_RAPP_Dbcontext _Quanevo_sto_rapp;
        private readonly OBVOVIK_STO_RAPP_DbContext _Obvovik_sto_rapp;
        private readonly DORLELIO_STO_RAPP_DbContext _DORLELIO_sto_rapp;
        private readonly LIFT_WEB_STO_RAPPDbContext _LW_sto_rapp;
        private readonly BELRITRO_STO_RAPPDbContext _Belritro_sto_rapp;
        private readonly SECURITY_STO_RAPPDbContext _Sys_sto_rapp;

        /// <summary>
        /// Customer contexts for twelve companies. VT is kept apart, with its customers held in the
        /// VT_CONTI pair and in the set _clientiVT typed AnagVT rather than Anag.
        /// </summary>
        private readonly SICILIA_CLIENTIDbContext _Sicilia_clienti;
        private readonly DISCO_CLIENTIDbContext _Disco_clienti;
        private readonly CALVEBEX_CLIENTIDbContext _Calvebex_clienti;
        private readonly LORMEDEX_CLIENTIDbContext _Lormedex_clienti;
        private readonly VELRIDOR_CLIENTIDbContext _Velridor_clienti;
        private readonly BRIROVIA_CLIENTI_Dbcontext _Telvelio_clienti;
        private readonly QUANEVO_CLIENTI_Dbcontext _Quanevo_clienti;
        private readonly OBVOVIK_CLIENTI_DbContext _Obvovik_clienti;
        private readonly DORLELIO_CLIENTI_DbContext _DORLELIO_clienti;
        private readonly LIFT_WEB_CLIENTIDbContext _LW_clienti;
        private readonly BELRITRO_CLIENTIDbContext _Belritro_clienti;
        private readonly SECURITY_CLIENTI_DbContext _Sys_clienti;

        /// <summary>
        /// The context type suffix varies in capitalisation and underscores: this group has both
        /// DbContext and Dbcontext, as do several other groups. Type names must be copied exactly
        /// rather than rebuilt from the company and table names.
        /// </summary>
        private readonly SICILIA_CAUS_RAPPDbContext _Sicilia_caus_rapp;
        private readonly DISCO_CAUS_RAPPDbContext _Disco_caus_rapp;
        private readonly CALVEBEX_CAUS_RAPPDbContext _Calvebex_caus_rapp;
        private readonly LORMEDEX_CAUS_RAPPDbcontext _Lormedex_caus_rapp;
        private readonly VELRIDOR_CAUS_RAPPDbcontext _Velridor_caus_rapp;
        private readonly BRIROVIA_CAUS_RAPP_Dbcontext _Telvelio_caus_rapp;
        private readonly QUANEVO_CAUS_RAPP_Dbcontext _Quanevo_caus_rapp;
        private readonly OBVOVIK_CAUS_RAPP_DbContext _Obvovik_caus_rapp;
        private readonly DORLELIO_CAUS_RAPP_DbContext _DORLELIO_caus_rapp;
        private readonly LIFT_WEB_CAUS_RAPPDbContext _LW_caus_rapp;
        private readonly BELRITRO_CAUS_RAPP_DbContext _Belritro_caus_rapp;
        private readonly SECURITY_CAUS_RAPP_DbContext _Sys_caus_rapp;

        /// <summary>
        /// Payment contexts for the same twelve companies as the customer group.
        /// </summary>
        private readonly SICILIA_PAGAMDbContext _Sicilia_pagam;
        private readonly DISCO_PAGAMDbContext _Disco_pagam;
        private readonly CALVEBEX_PAGAMDbContext _Calvebex_pagam;
        private readonly LORMEDEX_PAGAMDbContext _Lormedex_pagam;
        private readonly VELRIDOR_PAGAMDbContext _Velridor_pagam;
        private readonly BRIROVIA_PAGAM_Dbcontext _Telvelio_pagam;
        private readonly QUANEVO_PAGAM_Dbcontext _Quanevo_pagam;
        private readonly OBVOVIK_PAGAM_DbContext _Obvovik_pagam;
        private readonly DORLELIO_PAGAM_DbContext _DORLELIO_pagam;
        private readonly LIFT_WEB_PAGAMDbContext _LW_pagam;
        private readonly BELRITRO_PAGAMDbContext _Belritro_pagam;
        private readonly SECURITY_PAGAM_DbContext _Sys_pagam;

        /// <summary>
        /// Valrano has a job-order context here, but it has no report or call context in this
        /// class.
        /// </summary>
        private readonly CALVEBEX_COMMESSEDbContext _Calvebex_comm;
        /// <summary>
        /// Job-order contexts for nine companies. Disco, Velridor, Telvelio and Quanevo have none,
        /// and VT has its own three VT_COMMESSE contexts below.
        /// </summary>
        private readonly SICILIA_COMMESSEDbContext _Sicilia_comm;
        private readonly VALRANO_COMMESSEDbContext _Valrano_comm;
        private readonly LORMEDEX_COMMESSEDbContext _Lormedex_comm;
        private readonly OBVOVIK_COMMESSE_DbContext _Obvovik_comm;
        private readonly DORLELIO_COMMESSE_DbContext _DORLELIO_comm;
        private readonly LIFT_WEB_COMMESSEDbContext _LW_comm;
        private readonly BELRITRO_COMMESSEDbContext _Belritro_comm;
        private readonly SECURITY_COMMESSE_DbContext _Sys_comm;

        /// <summary>
        /// Valrano appears again here, so its data in this class is limited to technicians, job
        /// orders and clock-ins.
        /// </summary>
        private readonly SICILIA_TIMBRATUREDbContext _Sicilia_timbr;
        /// <summary>
        /// Clock-in contexts for seven companies: Sicilia, Valrano, Obvovik, DORLELIO, Lift Web,
        /// Belritro and Security.
        /// </summary>
        private readonly VALRANO_TIMBRATUREDbContext _Valrano_timbr;
        private readonly OBVOVIK_TIMBRATURE_DbContext _Obvovik_timbr;
        private readonly DORLELIO_TIMBRATURE_DbContext _DORLELIO_timbr;
        private readonly LIFT_WEB_TIMBRATUREDbContext _LW_timbr;
        private readonly BELRITRO_TIMBRATUREDbContext _Belritro_timbr;
        private readonly SECURITY_TIMBRATUREDbContext _Sys_timbr;

        /// <summary>
        /// Plant-history contexts for six companies, the component group's seven without Disco.
        /// </summary>
        private readonly SICILIA_STO_IMPDbContext _Sicilia_sto_imp;
        private readonly OBVOVIK_STO_IMP_DbContext _Obvovik_sto_imp;
        private readonly DORLELIO_STO_IMP_DbContext _DORLELIO_sto_imp;
        private readonly LIFT_WEB_STO_IMPDbContext _LW_sto_imp;
        private readonly BELRITRO_STO_IMPDbContext _Belritro_sto_imp;
        private readonly SECURITY_STO_IMP_DbContext _Sys_sto_imp;

        /// <summary>
        /// Reference-company contexts for five companies: Disco, Obvovik, DORLELIO, Lift Web and
        /// Belritro. Security has none, and VT uses _VT_azi.
        /// </summary>
        private readonly DISCO_AziendaRifDbContext _Disco_azi_coll;
        private readonly OBVOVIK_AZIENDA_RIF_DbContext _Obvovik_azi_coll;
        private readonly DORLELIO_AZIENDA_RIF_DbContext _DORLELIO_azi_coll;
        private readonly LIFT_WEB_AZIENDARIF_DbContext _LW_azi_coll;
        private readonly BELRITRO_AZIENDA_RIF_DbContext _Belritro_azi_coll;

        /// <summary>
        /// Plant contexts for ten companies. Calvebex and Velridor are not among them.
        /// </summary>
        private readonly LORMEDEX_IMPIANTIDbContext _Lormedex_impianti;
        private readonly BRIROVIA_IMPIANTI_Dbcontext _Telvelio_impianti;
        private readonly QUANEVO_IMPIANTI_Dbcontext _Quanevo_impianti;
        private readonly DISCO_IMPIANTIDbContext _Disco_impianti;
        private readonly SICILIA_IMPIANTIDbContext _Sicilia_impianti;
        private readonly OBVOVIK_IMPIANTI_DbContext _Obvovik_impianti;
        private readonly DORLELIO_IMPIANTI_DbContext _DORLELIO_impianti;
        private readonly LIFT_WEB_IMPIANTIDbContext _LW_impianti;
        private readonly BELRITRO_IMPIANTIDbContext _Belritro_impianti;
        private readonly SECURITY_IMPIANTI_DbContext _Sys_impianti;

        /// <summary>
        /// Replacement contexts for the same ten companies as the plant group. Telvelio's type here
        /// is BRIROVIA_SOSTITUZIONIDbContext, without the underscore its other BRIROVIA types have.
        /// </summary>
        private readonly LORMEDEX_SOSTITUZIONIDbContext _Lormedex_sostituzioni;
        private readonly BRIROVIA_SOSTITUZIONIDbContext _Telvelio_sostituzioni;
        private readonly QUANEVO_SOSTITUZIONIDbcontext _Quanevo_sostituzioni;
        private readonly DISCO_SOSTITUZIONIDbcontext _Disco_sostituzioni;
        private readonly OBVOVIK_SOSTITUZIONI_DbContext _Obvovik_sostituzioni;
        private readonly SICILIA_SOSTITUZIONI_DbContext _Sicilia_sostituzioni;
        private readonly DORLELIO_SOSTITUZIONI_DbContext _DORLELIO_sostituzioni;
        private readonly LIFT_WEB_SOSTITUZIONI_DbContext _LW_sostituzioni;
        private readonly BELRITRO_SOSTITUZIONI_DbContext _Belritro_sostituzioni;
        private readonly SECURITY_SOSTITUZIONI_DbContext _Sys_sostituzioni;

        /// <summary>
        /// Call-table contexts for seven companies: Lormedex, Obvovik, Sicilia, Dorlelio, Lift Web,
        /// Belritro and Security. _chiatable, _schedaTecnico and _schedaTecnicoVT are all typed
        /// ChiamateTable to match.
        /// </summary>
        private readonly LORMEDEX_CHIAMATE_TABLE_DbContext _Lormedex_chiatable;
        private readonly OBVOVIK_CHIAMATE_TABLE_DbContext _Obvovik_chiatable;
        private readonly SICILIA_CHIAMATE_TABLE_DbContext _Sicilia_chiatable;
        private readonly DORLELIO_CHIAMATE_TABLE_DbContext _Dorlelio_chiatable;
        private readonly LIFT_WEB_CHIAMATE_TABLE_DbContext _LW_chiatable;
        private readonly BELRITRO_CHIAMATE_TABLE_DbContext _Belritro_chiatable;
        private readonly SECURITY_CHIAMATE_TABLE_DbContext _Sys_chiatable;

        /// <summary>
        /// Only five companies are covered here, and Lift Web and Belritro are not among them,
        /// although both are declared in the neighbouring groups.
        /// </summary>
        private readonly LORMEDEX_CHIAMATA_SERIALE_DbContext _Lormedex_chiaser;
        /// <summary>
        /// Obvovik, Sicilia and Security reappear in the serial, CHIAMATA_PROG and CPWARN groups,
        /// so changes to those companies' calls may touch all three.
        /// </summary>
        private readonly OBVOVIK_CHIAMATA_SERIALE_DbContext _Obvovik_chiaser;
        private readonly SICILIA_CHIAMATA_SERIALE_DbContext _Sicilia_chiaser;
        private readonly DORLELIO_CHIAMATA_SERIALE_DbContext _DORLELIO_chiaser;
        private readonly SECURITY_CHIAMATA_SERIALE_DbContext _Sys_chiaser;

        /// <summary>
        /// Obvovik and Sicilia each have both a CHIAMATA_PROG and a CPWARN context. Security has both as well.
        /// DORLELIO, Lift Web and Belritro have only CPWARN, and Lormedex has only CHIAMATA_PROG.
        /// </summary>
        private readonly LORMEDEX_CHIAMATA_PROG_DbContext _Lormedex_chiaprog;
        private readonly OBVOVIK_CHIAMATA_PROG_DbContext _Obvovik_chiaprog;
        private readonly OBVOVIK_CPWARN_DbContext _Obvovik_cpwarn;
        private readonly SICILIA_CHIAMATA_PROG_DbContext _Sicilia_chiaprog;
        private readonly SICILIA_CPWARN_DbContext _Sicilia_cpwarn;
        private readonly SECURITY_CHIAMATA_PROG_DbContext _Sys_chiaprog;
        private readonly DORLELIO_CPWARN_DbContext _DORLELIO_cpwarn;
        private readonly LIFT_WEB_CPWARN_DbContext _LW_cpwarn;
        private readonly BELRITRO_CPWARN_DbContext _Belritro_cpwarn;
        private readonly SECURITY_CPWARN_DbContext _Sys_cpwarn;

        /// <summary>
        /// From here on, VT data is split into pairs of contexts, one plain and one _TABLE, and for
        /// plants and calls a third _MANAGER context as well.
        /// </summary>
        private readonly VT_CHIUSURE_TABLE_DbContext _VT_chiutable;
        /// <summary>
        /// Together with _VT_chiutable, this is the first VT pair; the entity-typed sets _chiusure
        /// and _chiuTable mirror the plain and _TABLE split.
        /// </summary>
        private readonly VT_CHIUSURE_DbContext _VT_chiu;

        private readonly VT_TECNICI_TABLE_DbContext _VT_tectable;
        /// <summary>
        /// The declared type is the same as _VT_tecnici's, and _VT_tectable is its _TABLE partner;
        /// the entity-typed sets are _tecnici and _tecTable.
        /// </summary>
        private readonly VT_TECNICI_DbContext _VT_tec;

        private readonly VT_CONTI_TABLE_DbContext _VT_anagtable;
        /// <summary>
        /// VT customer data comes through CONTI contexts, not CLIENTI ones, and pairs with the sets
        /// _anagTable and _clientiVT.
        /// </summary>
        private readonly VT_CONTI_DbContext _VT_anag;

        private readonly VT_IMPIANTI_TABLE_DbContext _VT_impiatable;
        private readonly VT_IMPIANTI_DbContext _VT_impia;
        /// <summary>
        /// The third plant context for VT, beside the plain and _TABLE pair; only plants and calls
        /// have a _MANAGER context.
        /// </summary>
        private readonly VT_IMPIANTI_MANAGER_DbContext _VT_impiaMngr;

        private readonly VT_RAPP_NEW_TABLE_DbContext _VT_rapptable;
        /// <summary>
        /// VT report pair; _rapp_new and _rapp_new_view are the entity-typed sets declared for
        /// reports.
        /// </summary>
        private readonly VT_RAPP_NEW_DbContext _VT_rapp;

        private readonly VT_CHIAMATE_TABLE_DbContext _VT_chiatable;
        private readonly VT_CHIAMATE_DbContext _VT_chia;
        /// <summary>
        /// The third call context for VT, matching the plant group's _MANAGER context.
        /// </summary>
        private readonly VT_CHIAMATE_MANAGER_DbContext _VT_chiaMngr;

        /// <summary>
        /// Typed VT_PROGRESSIVI_DbContext, which has no _TABLE counterpart, despite the field's
        /// suffix; _VT_prog, typed Progressivo, is the set with the matching name.
        /// </summary>
        private readonly VT_PROGRESSIVI_DbContext _VT_progtable;

        private readonly VT_AZIENDA_RIF_DbContext _VT_azi;

        /// <summary>
        /// The VT registration, present-companies and company-data contexts have entity-typed sets
        /// _VT_regi, _VT_AziPresenti and _VT_DatiAzi.
        /// </summary>
        private readonly VT_REGISTRAZIONE_DbContext _VT_reg;

        private readonly VT_AZIENDE_PRESENTI_DbContext _VT_AziPres;

        private readonly VT_COMMESSE_DbContext _VT_Comm;
        private readonly VT_COMMESSE_TABLE_DbContext _VT_CommTable;
        /// <summary>
        /// Job orders are the only VT data with three contexts: plain, _TABLE and APP.
        /// </summary>
        private readonly VT_COMMESSE_APP_DbContext _VT_CommApp;

        private readonly VT_RAPPORTINI_DbContext _VT_Rapportini;

        /// <summary>
        /// Voucher contexts exist only for VT, Lift Web and Security, and the one entity-typed set
        /// _VT_buo is typed Buoni for all of them.
        /// </summary>
        private readonly VT_Buoni_DbContext _VT_Buoni;
        private readonly LIFT_WEB_BUONI_DbContext _LW_Buoni;
        private readonly SECURITY_BUONI_DbContext _Sys_Buoni;

        private readonly VT_DATI_AZIENDA_DbContext _VT_DatiAzienda;

        /// <summary>
        /// VT's report-history context, kept apart from the twelve-company STO_RAPP group declared
        /// higher up.
        /// </summary>
        private readonly VT_STO_RAPP_DbContext _VT_StoRapp;

        /// <summary>
        /// VT's clock-in context, outside the seven-company clock-in group; _timbr is the shared
        /// entity-typed set.
        /// </summary>
        private readonly VT_TIMBRATURE_DbContext _VT_timbr;

        /// <summary>
        /// This description context is declared only for Obvovik.
        /// </summary>
        private readonly OBVOVIK_COMMESSE_DESC_DbContext _Obvovik_commDesc;

        /// <summary>
        /// Disco alone has CC_CI contexts, a plain one and a view one, matched by the sets _ccci
        /// and _ccciView.
        /// </summary>
        private readonly DISCO_CC_CI_DbContext _Disco_ccci;
        private readonly DISCO_CC_CI_Vista_DbContext _Disco_ccciView;

        /// <summary>
        /// These DbSet properties are typed by entity rather than by company, so code written
        /// against them works whichever company's set they point at.
        /// </summary>
        private DbSet<Tecnici> _tecnici { get; set; }
        /// <summary>
        /// Like _tecnici, each of these sets is a writable property rather than a readonly field,
        /// so it can be reassigned to any company's set of the same entity type after construction.
        /// </summary>
        private DbSet<Rapp_New> _rapp_new { get; set; }
        private DbSet<Chiamate> _chiamate { get; set; }
        private DbSet<Chiusure> _chiusure { get; set; }
        private DbSet<Manprog> _manutprog { get; set; }
        private DbSet<Prese> _prese { get; set; }
        private DbSet<Compo_Impia> _compo { get; set; }
        private DbSet<Compo_Impia_Table> _compoTable { get; set; }
        private DbSet<Saldiart> _saldi { get; set; }
        private DbSet<Mag_New> _mag { get; set; }
        private DbSet<Magazzini> _magazzini { get; set; }
        private DbSet<Sto_Rapp> _sto_rapp { get; set; }
        private DbSet<Anag> _clienti { get; set; }
        private DbSet<Caus_Rapp> _cau_rapp { get; set; }
        private DbSet<Pagam> _pagam { get; set; }
        private DbSet<Commessa> _comm { get; set; }
        private DbSet<Timbratura> _timbr { get; set; }
        private DbSet<Sto_Imp> _sto_imp { get; set; }
        private DbSet<AziendaRif> _azi_coll { get; set; }
        private DbSet<Impianto> _impianto { get; set; }
        private DbSet<Sostituzione> _sostituzione { get; set; }
        /// <summary>
        /// One of three ChiamateTable sets. _schedaTecnico and _schedaTecnicoVT below share this
        /// entity type but each has its own context accessor.
        /// </summary>
        private DbSet<ChiamateTable> _chiatable { get; set; }
        // The call table that inserimentoChiamata2 writes to, and the context that saves it.
        private DbSet<ChiamateTable> _schedaTecnico { get; set; }
        /// <summary>
        /// Resolved on each read: GetService&lt;ICurrentDbContext&gt;() asks the set for the
        /// context that owns it. After _schedaTecnico is pointed at another company's set, this
        /// returns that company's context, and SaveChanges on it persists what was added through
        /// the set. _schedaTecnico must be assigned before this is read.
        /// </summary>
        private DbContext _ctxSchedaTecnico => _schedaTecnico.GetService<ICurrentDbContext>().Context;
        private DbSet<ChiamateTable> _schedaTecnicoVT { get; set; }
        /// <summary>
        /// Works the same way as _ctxSchedaTecnico but for the VT call set. Because the two pairs
        /// are held apart, a company call and a VT call can each be saved through their own
        /// context.
        /// </summary>
        private DbContext _ctxSchedaTecnicoVT => _schedaTecnicoVT.GetService<ICurrentDbContext>().Context;
        /// <summary>
        /// Static, so one instance is shared by every controller instance in the process instead of
        /// being created per controller.
        /// </summary>
        private static readonly Random random = new Random();
        private DbSet<ChiamataSeriale> _chiamateser { get; set; }
        private DbSet<Prog> _chiamateprogr { get; set; }
        /// <summary>
        /// Named after the serial-call, CHIAMATA_PROG and CPWARN context groups above; _cpwarns is
        /// typed Prog2, while _chiamateprogr is typed Prog.
        /// </summary>
        private DbSet<Prog2> _cpwarns { get; set; }
        private DbSet<ChiusureTable> _chiuTable { get; set; }
        /// <summary>
        /// _TABLE entity sets that pair with the plain sets _chiusure, _tecnici, _clienti and
        /// _impianto, following the same split as the VT _TABLE contexts.
        /// </summary>
        private DbSet<TecniciTable> _tecTable { get; set; }
        private DbSet<AnagTable> _anagTable { get; set; }
        private DbSet<ImpiantoTable> _impiaTable { get; set; }
        private DbSet<AnagVT> _clientiVT { get; set; }
        private DbSet<Progressivo> _VT_prog { get; set; }
        private DbSet<Registrazione> _VT_regi { get; set; }
        private DbSet<AziendaPres> _VT_AziPresenti { get; set; }
        /// <summary>
        /// VT job-order sets for the plain and _TABLE contexts. The APP context has no separately
        /// typed set here.
        /// </summary>
        private DbSet<CommesseVT> _VT_Commesse { get; set; }
        private DbSet<CommesseVT_Table> _VT_CommesseTable { get; set; }
        private DbSet<DatiAzienda> _VT_DatiAzi { get; set; }
        private DbSet<Rapportino> _VT_rapport { get; set; }
        private DbSet<Buoni> _VT_buo { get; set; }
        /// <summary>
        /// A second report set beside _rapp_new, typed for the view entity rather than the table
        /// entity.
        /// </summary>
        private DbSet<Rapp_New_View> _rapp_new_view { get; set; }
        /// <summary>
        /// Typed CommessaDesc; the only description context declared is Obvovik's.
        /// </summary>
        private DbSet<CommessaDesc> _commDesc { get; set; }
        private DbSet<CC_CI> _ccci { get; set; }
        private DbSet<CC_CIWiev> _ccciView { get; set; }

        /// <summary>
        ///  Istanza della classe contenente i campi della tabella della configurazione su sql
        ///  contenente credenziali, riferimenti a cartelle, ecc.
        /// </summary>
        private Configurazioni _confLette;

        /// <summary>
        /// A public instance field, so with ASP.NET Core's default activation of a new controller
        /// per request, the choice lasts only for the request in which it is set and starts null
        /// otherwise.
        /// </summary>
        public string _tablecode;//Variabile d'istanza utilizzata per riportare la scelta dell'utente su quale DB lavorare
        /// <summary>
        /// Same lifetime as _tablecode: a plain public instance field that starts null on each new
        /// controller instance and is set independently of _tablecode.
        /// </summary>
        public string _warncode;
    }
}
