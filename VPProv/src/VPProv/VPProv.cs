/*
 * A provider, given model markets and contracts by Startup, resolves symbols to markets; each
 * market picks a contract by delivery date or as a default, whose GetData returns a model contract
 * from a start date, and warnings arrive through FireWarning.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace VPProv {
    public enum EDataPeriod {
        /// <summary>
        /// Zero, so an unset field of this type holds Unknown.
        /// </summary>
        Unknown = 0,
        Day,
        Hour
    }

    public interface IProvider {
        event VPModel.Warning FireWarning;
        void Startup(Dictionary<long, VPModel.Market> markets, Dictionary<long, VPModel.Contract> contracts);
        void Cleanup();
        IProvMarket GetMarket(String symbol);
        Boolean VerifySymbol(string symbol);
        Boolean VerifyMarket(string symbol);
    }

    public interface IProvMarket {
        Hashtable Contracts { get; }
        IProvContract GetDefaultContract(Boolean isCashDefault);
        IProvContract CurrentContract { get; }
        IProvContract GetContract(DateTime deliveryDate);
        String Symbol { get; }
    }

    public interface IProvContract {
        DateTime DeliveryDate { get; }
        VPModel.Contract GetData(DateTime dataStart);
    }
}
