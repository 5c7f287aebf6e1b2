/*
 * Keeps a failed price-bar request together with the symbol list it covered; both properties start
 * as null.
 */
using Utility;
using Utility.Helpers;
using Utility.Logging;
using DataAccess;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using TelmeVo.PriviRio;
using System.Xml.Serialization;
using System.Collections.Concurrent;

#nullable enable

namespace TelmeVo {
      public class FailedRequest {
          public GetPBarsRequest? request { get; set; }
          /// <summary>
          /// Setting this stores the list reference rather than a copy, so later changes the caller
          /// makes to that list show here.
          /// </summary>
          public List<SymbolWithEndDate>? symbols { get; set; }
      }

}
