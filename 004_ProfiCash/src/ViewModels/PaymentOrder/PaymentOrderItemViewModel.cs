namespace ProfiCash.ViewModels.PaymentOrder;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;

using Caliburn.Micro;

using ProfiCash.Common.Attributes;
using ProfiCash.Common.Resources;

using ProfiCash.Interfaces.Models;
using ProfiCash.Interfaces.Models.PaymentOrder;
using ProfiCash.Interfaces.Services;
using ProfiCash.Interfaces.ViewModels.Base;
using ProfiCash.Interfaces.ViewModels.PaymentOrder;

using ProfiCash.ViewModels.Base;

[IoCRegistration(typeof(IPaymentOrderItemViewModel), IoCInstantiationType.Instance)]
public class PaymentOrderItemViewModel:
    BaseItemViewModel<IPaymentOrder>, IPaymentOrderItemViewModel
{
    /// <summary>
    /// This is the text number under which the frequency labels are read, passed to GetByNr
    /// together with 5.
    /// </summary>
    private const int TurnusTextId = 10000;

    private ICustomer customer;
    private string grpname;
    private string purpCodeText;
    private DateTime dueDate;
    private string orderType;

    public PaymentOrderItemViewModel()
    {
    }

    #region ModelProperties
    /// <summary>
    /// Gets or sets the lfd nr.
    /// Buchungstags-Liefdnr
    /// </summary>
    /// <value>The lfd nr.</value>
    [Required()]
    [MaxLength(10)]
    public long? LfdNr
    {
        get => DataStore.Model?.LfdNr;
        set
        {
            // Setters do nothing while no model is loaded, and an unchanged value causes no
            // SetData call, which avoids redundant change tracking.
            if (DataStore.Model != null && !object.Equals(DataStore.Model.LfdNr, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.LfdNr, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the A alias.
    /// Accountname - 35 chars, Alias of own bank account
    /// </summary>
    /// <value>The A alias.</value>
    [MaxLength(35)]
    public string AAlias
    {
        get => this.DataStore.Model?.AAlias;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.AAlias, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.AAlias, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the AB LZ.
    /// Accountblz - 8 chars, Sortcode of own account
    /// </summary>
    /// <value>The AB LZ.</value>
    [MaxLength(8)]
    public int? ABLZ
    {
        get => DataStore.Model?.ABLZ;
        set
        {
            if (DataStore.Model != null && !object.Equals(DataStore.Model.ABLZ, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.ABLZ, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the A kto nr.
    /// Accountno - 10 chars, Accountno of own account
    /// </summary>
    /// <value>The A kto nr.</value>
    [MaxLength(10)]
    public long? AKtoNr
    {
        get => DataStore.Model?.AKtoNr;
        set
        {
            if (DataStore.Model != null && !object.Equals(DataStore.Model.AKtoNr, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.AKtoNr, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the E alias.
    /// Empaccname - 35 chars, Alias of receiving account
    /// </summary>
    /// <value>The E alias.</value>
    [MaxLength(35)]
    public string EAlias
    {
        get => this.DataStore.Model?.EAlias;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.EAlias, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.EAlias, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the E BLZ.
    /// Empblz - 8 chars, Sortcode of receiving account
    /// </summary>
    /// <value>The E BLZ.</value>
    [MaxLength(8)]
    public int? EBLZ
    {
        get => DataStore.Model?.EBLZ;
        set
        {
            if (DataStore.Model != null && !object.Equals(DataStore.Model.EBLZ, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.EBLZ, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the E kto nr.
    /// 10 chars, Accountno of receiving account
    /// </summary>
    /// <value>The E kto nr.</value>
    [MaxLength(10)]
    public long? EKtoNr
    {
        get => DataStore.Model?.EKtoNr;
        set
        {
            if (DataStore.Model != null && !object.Equals(DataStore.Model.EKtoNr, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.EKtoNr, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the E IBAN.
    /// Empiban - IBAN des Empfängerkontos
    /// </summary>
    /// <value>The E IBAN.</value>
    [MaxLength(35)]
    public string EIBAN
    {
        get => this.DataStore.Model?.EIBAN;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.EIBAN, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.EIBAN, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the WKZ.
    /// Waehrung - 3 chars, Order currency
    /// </summary>
    /// <value>The WKZ.</value>
    [MaxLength(3)]
    public string WKZ
    {
        get => this.DataStore.Model?.WKZ;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.WKZ, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.WKZ, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the betrag.
    /// Betrag - 12 chars, amount of order (original currency)
    /// </summary>
    /// <value>The betrag.</value>
    [MaxLength(12, 2)]
    public decimal? Betrag
    {
        get => DataStore.Model?.Betrag;
        set
        {
            if (DataStore.Model != null && !object.Equals(DataStore.Model.Betrag, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.Betrag, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the faellig.
    /// Faellig - 8 chars, due date of order
    /// </summary>
    /// <value>The faellig.</value>
    [MaxLength(8)]
    public DateTime? faellig
    {
        get => DataStore.Model?.faellig;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.faellig, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.faellig, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the Beginn.
    /// Beginn - 8 chars, starting date of the valid order period
    /// </summary>
    /// <value>The Beginn.</value>
    [MaxLength(8)]
    public DateTime? Beginn
    {
        get => DataStore.Model?.Beginn;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Beginn, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Beginn, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the ende.
    /// Ende - 8 chars, end date of the valid order period
    /// </summary>
    /// <value>The ende.</value>
    [MaxLength(8)]
    public DateTime? Ende
    {
        get => DataStore.Model?.Ende;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Ende, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Ende, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the turnus.
    /// Turnus - 5 chars, turnus of order
    /// </summary>
    /// <value>The turnus.</value>
    [MaxLength(5)]
    public string Turnus
    {
        get => DataStore.Model?.Turnus;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Turnus, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Turnus, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the gruppe.
    /// Gruppe - 3 chars, Order group of order
    /// </summary>
    /// <value>The gruppe.</value>
    [MaxLength(3)]
    public int? Gruppe
    {
        get => DataStore.Model?.Gruppe;
        set
        {
            if (DataStore.Model != null && !object.Equals(DataStore.Model.Gruppe, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.Gruppe, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the txt schl.
    /// TxtSchl - 2 chars, procedure-Identifier
    /// </summary>
    /// <value>The txt schl.</value>
    [MaxLength(2)]
    public string TxtSchl
    {
        get => this.DataStore.Model?.TxtSchl;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.TxtSchl, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.TxtSchl, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the year.
    /// Jahr - 1 char, Auszahlungsjahr
    /// </summary>
    /// <value>The year.</value>
    [MaxLength(1)]
    public string Jahr
    {
        get => this.DataStore.Model?.Jahr;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Jahr, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Jahr, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the brutto.
    /// brutto - 12 chars, Bruttobetrag inkl. Mwst
    /// </summary>
    /// <value>The brutto.</value>
    [MaxLength(12, 2)]
    public decimal? Brutto
    {
        get => DataStore.Model?.Brutto;
        set
        {
            if (DataStore.Model != null && !object.Equals(DataStore.Model.Brutto, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.Brutto, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the skontopro.
    /// Skontopro - 4 chars, Skontoprozentsatz ohne Mwst-Ausweis
    /// </summary>
    /// <value>The skontopro.</value>
    [MaxLength(4, 2)]
    public decimal? Skontopro
    {
        get => DataStore.Model?.Skontopro;
        set
        {
            if (DataStore.Model != null && !object.Equals(DataStore.Model.Skontopro, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.Skontopro, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the skontoabs.
    /// skontoabs - 12 chars, Skontobetrag mit Mwst
    /// </summary>
    /// <value>The skontoabs.</value>
    [MaxLength(12, 2)]
    public decimal? Skontoabs
    {
        get => DataStore.Model?.Skontoabs;
        set
        {
            if (DataStore.Model != null && !object.Equals(DataStore.Model.Skontoabs, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.Skontoabs, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck1.
    /// Zweck - 35 chars, purpose of paymentorder text line 1
    /// </summary>
    /// <value>The zweck1.</value>
    [MaxLength(35)]
    public string Zweck1
    {
        get => this.DataStore.Model?.Zweck1;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck1, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck1, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck2.
    /// Zweck - 35 chars, purpose of paymentorder text line 2
    /// </summary>
    /// <value>The zweck2.</value>
    [MaxLength(35)]
    public string Zweck2
    {
        get => this.DataStore.Model?.Zweck2;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck2, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck2, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck3.
    /// Zweck3 - 35 chars, purpose of paymentorder text line 3
    /// </summary>
    /// <value>The zweck3.</value>
    [MaxLength(35)]
    public string Zweck3
    {
        get => this.DataStore.Model?.Zweck3;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck3, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck3, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck4.
    /// Zweck4 - 35 chars, purpose of paymentorder text line 4
    /// </summary>
    /// <value>The zweck4.</value>
    [MaxLength(35)]
    public string Zweck4
    {
        get => this.DataStore.Model?.Zweck4;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck4, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck4, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck5.
    /// Zweck5 - 27 chars, purpose of paymentorder text line 5  (not for transfers)
    /// </summary>
    /// <value>The zweck5.</value>
    [MaxLength(27)]
    public string Zweck5
    {
        get => this.DataStore.Model?.Zweck5;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck5, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck5, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck6.
    /// Zweck6 - 27 chars, purpose of paymentorder text line 6  (not for transfers)
    /// </summary>
    /// <value>The zweck6.</value>
    [MaxLength(27)]
    public string Zweck6
    {
        get => this.DataStore.Model?.Zweck6;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck6, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck6, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck7.
    /// Zweck7 - 27 chars, purpose of paymentorder text line 7  (not for transfers)
    /// </summary>
    /// <value>The zweck7.</value>
    [MaxLength(27)]
    public string Zweck7
    {
        get => this.DataStore.Model?.Zweck7;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck7, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck7, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck8.
    /// Zweck8 - 27 chars, purpose of paymentorder text line 8  (not for transfers)
    /// </summary>
    /// <value>The zweck8.</value>
    [MaxLength(27)]
    public string Zweck8
    {
        get => this.DataStore.Model?.Zweck8;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck8, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck8, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck9.
    /// Zweck9 - 27 chars, purpose of paymentorder text line 9  (not for transfers)
    /// </summary>
    /// <value>The zweck9.</value>
    [MaxLength(27)]
    public string Zweck9
    {
        get => this.DataStore.Model?.Zweck9;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck9, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck9, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck10.
    /// Zweck10 - 27 chars, purpose of paymentorder text line 10  (not for transfers)
    /// </summary>
    /// <value>The zweck10.</value>
    [MaxLength(27)]
    public string Zweck10
    {
        get => this.DataStore.Model?.Zweck10;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck10, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck10, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck11.
    /// Zweck11 - 27 chars, purpose of paymentorder text line 11  (not for transfers)
    /// </summary>
    /// <value>The zweck11.</value>
    [MaxLength(27)]
    public string Zweck11
    {
        get => this.DataStore.Model?.Zweck11;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck11, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck11, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck12.
    /// Zweck12 - 27 chars, purpose of paymentorder text line 12  (not for transfers)
    /// </summary>
    /// <value>The zweck12.</value>
    [MaxLength(27)]
    public string Zweck12
    {
        get => this.DataStore.Model?.Zweck12;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck12, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck12, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck13.
    /// Zweck13 - 27 chars, purpose of paymentorder text line 13  (not for transfers)
    /// </summary>
    /// <value>The zweck13.</value>
    [MaxLength(27)]
    public string Zweck13
    {
        get => this.DataStore.Model?.Zweck13;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck13, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck13, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the zweck14.
    /// Zweck14 - 27 chars, purpose of paymentorder text line 14  (not for transfers)
    /// </summary>
    /// <value>The zweck14.</value>
    [MaxLength(27)]
    public string Zweck14
    {
        get => this.DataStore.Model?.Zweck14;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Zweck14, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Zweck14, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the absname.
    /// Absname - 35 chars, Name of transferor (only for transfers)
    /// </summary>
    /// <value>The absname.</value>
    [MaxLength(35)]
    public string Absname
    {
        get => this.DataStore.Model?.Absname;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Absname, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Absname, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the empname.
    /// Empname - 35 chars, Name of receiving account owner (if other than account in empkto) (only for transfers)
    /// </summary>
    /// <value>The empname.</value>
    [MaxLength(35)]
    public string Empname
    {
        get => this.DataStore.Model?.Empname;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Empname, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Empname, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the absname_1.
    /// Absname_1 - 35 chars, Name of transferor second line (only for transfers)
    /// </summary>
    /// <value>The absname_1.</value>
    [MaxLength(35)]
    public string Absname_1
    {
        get => this.DataStore.Model?.Absname_1;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Absname_1, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Absname_1, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the empname_1.
    /// Empname_1 - 35 chars, Name of receiving account owner second line (only for transfers)
    /// </summary>
    /// <value>The empname_1.</value>
    [MaxLength(35)]
    public string Empname_1
    {
        get => this.DataStore.Model?.Empname_1;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Empname_1, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Empname_1, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the beleg nr.
    /// BelegNr - 14 chars, Unique identification number
    /// </summary>
    /// <value>The beleg nr.</value>
    [MaxLength(14)]
    public string BelegNr
    {
        get => this.DataStore.Model?.BelegNr;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.BelegNr, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.BelegNr, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the kategorie.
    /// Kategorie - 15 chars, Vonmemo - not for transfers
    /// </summary>
    /// <value>The kategorie.</value>
    [MaxLength(15)]
    public string Kategorie
    {
        get => this.DataStore.Model?.Kategorie;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Kategorie, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Kategorie, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the u kategorie.
    /// UKategorie - 15 chars, vonmemo2 - not for transfers
    /// </summary>
    /// <value>The u kategorie.</value>
    [MaxLength(15)]
    public string UKategorie
    {
        get => this.DataStore.Model?.UKategorie;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.UKategorie, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.UKategorie, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the fibu.
    /// Fibu - 10 chars, bookkeeping code of order - not for transfers
    /// </summary>
    /// <value>The fibu.</value>
    [MaxLength(10)]
    public string Fibu
    {
        get => this.DataStore.Model?.Fibu;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Fibu, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Fibu, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the mwstpro.
    /// Mwstpro - 4 chars, VAT-rate of order
    /// </summary>
    /// <value>The mwstpro.</value>
    [MaxLength(4, 2)]
    public decimal? Mwstpro
    {
        get => DataStore.Model?.Mwstpro;
        set
        {
            if (DataStore.Model != null && !object.Equals(DataStore.Model.Mwstpro, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.Mwstpro, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the mwstabs.
    /// Mwstabs - 12 chars, VAT-absolutamount value
    /// </summary>
    /// <value>The mwstabs.</value>
    [MaxLength(12, 2)]
    public decimal? Mwstabs
    {
        get => DataStore.Model?.Mwstabs;
        set
        {
            if (DataStore.Model != null && !object.Equals(DataStore.Model.Mwstabs, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.Mwstabs, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the bank vw.
    /// BankVW - 1 char, bank collecting - only for order direct debit
    /// </summary>
    /// <value>The bank vw.</value>
    [MaxLength(1)]
    public bool? bank_vw
    {
        get => DataStore.Model?.bank_vw;
        set
        {
            if (DataStore.Model != null && !object.Equals(DataStore.Model.bank_vw, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.bank_vw, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the ref_auftr.
    /// Ref_Auftr - 35 chars, endToEndId - only for order direct debit
    /// </summary>
    /// <value>The ref_auftr.</value>
    [MaxLength(35)]
    public string Ref_Auftr
    {
        get => this.DataStore.Model?.Ref_Auftr;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Ref_Auftr, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Ref_Auftr, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the ref_mandat.
    /// Ref_Mandat - 35 chars, Mandantenreferenz - only for order direct debit
    /// </summary>
    /// <value>The ref_mandat.</value>
    [MaxLength(35)]
    public string Ref_Mandat
    {
        get => this.DataStore.Model?.Ref_Mandat;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Ref_Mandat, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Ref_Mandat, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the dat_mandat.
    /// Dat_Mandat - 8 chars, Date of agreement - only for direct debits
    /// </summary>
    /// <value>The dat_mandat.</value>
    [MaxLength(8)]
    public DateTime? Dat_Mandat
    {
        get => this.DataStore.Model?.Dat_Mandat;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.Dat_Mandat, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.Dat_Mandat, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the LS art.
    /// LS_Art - 1 char, Barscheque - 1 char, only for cheques/direct debit
    /// </summary>
    /// <value>The LS art.</value>
    [MaxLength(1)]
    public int? LS_Art
    {
        get => DataStore.Model?.LS_Art;
        set
        {
            if (DataStore.Model != null && !object.Equals(DataStore.Model.LS_Art, value))
            {
                this.DataStore.SetData(this, () => this.DataStore.Model.LS_Art, value);
            }
        }
    }

    /// <summary>
    /// Gets or sets the purp code.
    /// PurpCode - 4 chars, purpose code_only for internat. orders
    /// </summary>
    /// <value>The purp code.</value>
    [MaxLength(4)]
    public string PurpCode
    {
        get => this.DataStore.Model?.PurpCode;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.PurpCode, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.PurpCode, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the abweich ag.
    /// abweichag - 35 chars, Name of account owner, deviating from own account
    /// </summary>
    /// <value>The abweich ag.</value>
    [MaxLength(35)]
    public string abweichAG
    {
        get => this.DataStore.Model?.abweichAG;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.abweichAG, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.abweichAG, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets the abweich knd.
    /// Abweichknd - 35 chars, Name of account owner, deviating from receiving account
    /// </summary>
    /// <value>The abweich knd.</value>
    [MaxLength(35)]
    public string abweichKnd
    {
        get => this.DataStore.Model?.abweichKnd;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.abweichKnd, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.abweichKnd, value);
                }
            }
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [processed marker].
    /// XXX - 1 char, processed - currently only for ownings to instructions for direct debit to fibu
    /// </summary>
    [MaxLength(1)]
    public string XXX
    {
        get => this.DataStore.Model?.XXX;
        set
        {
            if (this.DataStore.Model != null)
            {
                if (!object.Equals(this.DataStore.Model?.XXX, value))
                {
                    this.DataStore.SetData(this, () => this.DataStore.Model.XXX, value);
                }
            }
        }
    }
    #endregion

    #region localProperties


    /// <summary>
    /// Gets the name of the order group.
    /// </summary>
    public string AuftrGruppe
    {
        get
        {
            return this.GetGruppenName();
        }
    }

    /// <summary>
    /// Gets name of the order group.
    /// </summary>
    /// <returns>Name of the order group.</returns>
    private string GetGruppenName()
    {
        // The group name is computed once and cached in grpname. Changing Gruppe afterwards does
        // not refresh it, and no change notification is raised for AuftrGruppe.
        if (this.grpname != null)
        {
            return this.grpname;
        }

        // A null Gruppe is handled the same way as 0, so the cast below never sees null.
        if (this.Gruppe == null || this.Gruppe == 0)
        {
            // Group 0 is treated as "no group" and caches an empty string without querying the
            // service.
            return this.grpname = "";
        }

        var orderGroupService = IoC.Get<IOrderGroupService>();
        // Reaching this call requires a non-null Gruppe, as the cast enforces.
        IOrderGroup referenceValue = orderGroupService.GetByPK((int)this.Gruppe);
        // An empty Name falls back to the group number, for example Nr 7 with Name "" shows "7". A
        // missing group shows "". A null Name would throw on the Length access.
        return this.grpname = referenceValue != null ? (referenceValue.Name.Length == 0 ? referenceValue.Nr.ToString() : referenceValue.Name) : "";
    }

    /// <summary>
    /// Gets or sets the due date.
    /// </summary>
    public DateTime DueDate
    {
        get
        {
            return this.dueDate;
        }

        set
        {
            // Set raises PropertyChanged only when the value actually changes. DueDate is held
            // locally and is not written to the model.
            this.Set(ref this.dueDate, value);
        }
    }
    #endregion

    /// <summary>
    /// Initializes the localModel from the model.
    /// </summary>
    /// <param name="model">Model to be initialized from.</param>
    public override void InitFromModel(IPaymentOrder model)
    {
        base.InitFromModel(model);
        // Subscribing here rather than in the constructor ties the derived-property notifications
        // to model initialisation. Each further call to InitFromModel adds one more handler, so
        // every dependent notification is then raised once per call.
        this.PropertyChanged += this.OnPropertyChanged;
    }

    /// <summary>
    /// Handles the PropertyChanged event of the this control.
    /// </summary>
    /// <param name="sender">Object that throws the event.</param>
    /// <param name="propertyChangedEventArgs">Eventarguments of event.</param>
    private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
        // This maps stored fields to the computed display properties, which have no setters of
        // their own. A new computed property that depends on a field needs a matching case here,
        // or bound views will not refresh.
        switch (propertyChangedEventArgs.PropertyName)
        {
            case nameof(this.Zweck1):
            case nameof(this.Zweck2):
            case nameof(this.Zweck3):
            case nameof(this.Zweck4):
                // Only Zweck1 to Zweck4 feed Zweck, so changes to the later purpose lines raise no
                // notification for it.
                this.RaisePropertyChanged(() => this.Zweck);
                break;
            case nameof(this.Turnus):
                // Wiederkehrend also depends on bank_vw, but changing bank_vw raises nothing here,
                // so the prefix is not refreshed until Turnus changes.
                this.RaisePropertyChanged(() => this.Wiederkehrend);
                break;
            case nameof(this.EAlias):
                this.customer = null;
                this.RaisePropertyChanged(() => this.Name);
                this.RaisePropertyChanged(() => this.Zusatz);
                break;
            case nameof(this.TxtSchl):
                this.orderType = null;
                this.RaisePropertyChanged(() => this.Typ);
                break;
        }
    }

    /// <summary>
    /// This exposes the underlying model directly. Writes made through it bypass SetData and raise
    /// no notifications.
    /// </summary>
    public IPaymentOrder Model => this.DataStore.Model;

    public string Zweck
    {
        get
        {
            // The four purpose lines are joined with newlines and only the outer newlines are
            // trimmed. Empty middle lines remain, so lines 1 and 3 filled give "a\n\nc". Lines 5
            // to 14 are not included.
            return (this.Zweck1?.Trim() + "\n" + this.Zweck2?.Trim() + "\n" + this.Zweck3?.Trim() + "\n" + this.Zweck4?.Trim()).Trim(new[] { '\n' });
        }
    }

    public string Name
    {
        get
        {
            // The customer is looked up once and shared with Zusatz. Later changes to EAlias clear
            // the cached customer and raise PropertyChanged for Name and Zusatz.
            if (this.customer != null)
            {
                return this.customer.Name;
            }

            // An empty EAlias skips the lookup. A lookup that returns null is not cached, so every
            // later read queries the service again.
            if (!string.IsNullOrEmpty(this.EAlias))
            {
                var service = IoC.Get<ICustomerService>();
                this.customer = service.GetByPK(this.EAlias);
            }

            return this.customer?.Name;
        }
    }

    public string Zusatz
    {
        get
        {
            if (this.customer != null)
            {
                return this.customer.Zusatz;
            }

            // This uses the same lazy lookup and cache as Name. Whichever property is read first
            // loads the customer for both.
            if (!string.IsNullOrEmpty(this.EAlias))
            {
                var service = IoC.Get<ICustomerService>();
                this.customer = service.GetByPK(this.EAlias);
            }

            return this.customer?.Zusatz;
        }
    }

    public string Wiederkehrend
    {
        get
        {
            // The text lookup runs again on every read, with no caching. Each PropertyChanged for
            // this property, raised whenever Turnus changes, causes a new service query.
            var textService = IoC.Get<ITextService>();
            IEnumerable<IText> referenceValues = textService.GetByNr(TurnusTextId, 5);
            var returnString = "";
            foreach (IText item in referenceValues)
            {
                // The first entry becomes the fallback. When no KeyField equals Turnus, the label
                // of the first returned entry is shown rather than an empty string.
                if (returnString == "")
                {
                    returnString = item.TextValue;
                }

                // The last matching entry wins. If several entries share the same KeyField, later
                // ones override earlier ones.
                returnString = item.KeyField == this.Turnus ? item.TextValue : returnString;
            }

            // Drops the first three characters of the chosen text and then strips ')' and '(' and
            // surrounding blanks. If the text is shorter than three characters, Substring throws
            // ArgumentOutOfRangeException. If the lookup returned no entries, returnString is ""
            // and this call throws as well.
            returnString = returnString.Substring(3).Trim(new[] { ')' }).Trim(new[] { '(' }).Trim();
            // The comparison is against true because bank_vw is nullable. Both null and false
            // leave the label without the bank-collecting prefix.
            if (this.bank_vw == true)
            {
                returnString = Captions.PaymentOrders_BankVW + " " + returnString;
            }

            return returnString;
        }
    }

    public string Typ
    {
        get
        {
            // The order type is resolved once and cached. A change to TxtSchl clears the cached
            // text and raises PropertyChanged for Typ.
            if (this.orderType == null)
            {
                var textService = IoC.Get<ITextService>();
                this.orderType = textService.GetOrderTypeByTxtKey(this.TxtSchl);
            }

            return this.orderType;
        }
    }

    public string PurpCodeText
    {
        get
        {
            return this.purpCodeText;
        }

        set
        {
            // Equal values raise no notification. The text is kept locally and is not derived from
            // PurpCode.
            if (this.purpCodeText != value)
            {
                this.purpCodeText = value;
                this.RaisePropertyChanged(() => this.PurpCodeText);
            }
        }
    }
}
