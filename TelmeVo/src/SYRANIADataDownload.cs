using DataModel;
using Shared;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Utility.Logging;
using Utility;
using System.Collections.Concurrent;
using DataAccess;
using TelmeVo.PriviRio;
using Utility.Helpers;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace TelmeVo
{
    public class SYRANIADataDownload
    {
        public DateTime? DateTimeOfStart;
        public DateTime? DateTimeOfSymbolsProcessingStart;
        public DateTime? DateTimeOfCompletion;
        public DownloadCompletedType completedType = DownloadCompletedType.Unknown;

        // Note the following default values, but also note these can be overridden in the Download app's command line options 
        int symbolThreadLimit = 3;              // Configured in the command line options
        int configuredSymbolThreadLimit;
        int amountOfSymbolsToRequest = 15;      // Configured in the command line options


        int totalSymbolProcessingCount = 0;
        int totalErrorCount = 0;
        int totalExchangeCount = 0;
        int totalSymbolCount = 0;

        // used with the Cancellationtoken to cancel the async task if you need to
        public CancellationTokenSource tokenSource;

        // used for our self-managed download Test harness
        public string TestResultsFilenameAndPath = "";
        int timeoutLimitInSeconds = 600;
        int daysToGoBack = 7;
        Random rnd = new Random(DateTime.Now.Millisecond);

        // Symbol Database saver background thread
        BarsSchemaManager barSchema;
        static bool backgroundSavesAborted = false;
        static ConcurrentQueue<List<PBar>> pbarsSaves = new ConcurrentQueue<List<PBar>>();
        static CancellationTokenSource backgroundSavesTokenSource = new CancellationTokenSource();
        static Task backgroundDatabaseSaves;

        private int previousFailedRequests;
        private DateTime previousSymbolThreadLimitChangeTime;

        public Task DownloadDataAsync(BarsSchemaManager barSchema, DownloadType initializeOrUpdate, ConfigSettingsModel config, string transitionDatesFolderPath, List<ExchangeItem> exchangeFilterWhiteList)
        {
            this.barSchema = barSchema;
            backgroundSavesTokenSource = new CancellationTokenSource();
            backgroundSavesAborted = false;
            symbolThreadLimit = config.SymbolThreadLimit;
            configuredSymbolThreadLimit = symbolThreadLimit;

            this.amountOfSymbolsToRequest = config.AmountOfSymbolsToRequest;
            this.completedType = DownloadCompletedType.Unknown;

            // Create cancellationtokensource and cancel primarily used for the test tool to cancel the download process if it is still running, 
            tokenSource = new CancellationTokenSource();
            CancellationToken ct = tokenSource.Token;

            // Pick up Command Line Options that may be needed
            initializeOrUpdate = CommandLine.HasParam("initialize") ? DownloadType.Initialize : initializeOrUpdate;

            var t = Task.Factory.StartNew(() =>      // We're wrapping it in an actual task so that we can catch the exceptions
            {
                Log.NameThread("DownloadDataAsyncTask");
                try
                {
                    DateTimeOfStart = DateTime.Now;
                    DateTimeOfCompletion = null;
                    DateTimeOfSymbolsProcessingStart = null;

                    // determine if the purpose is to download all the data, or just update to most recent (since these have different date ranges associated with them)
                    //Set range variables then call GetData
                    bool refreshAllData = (initializeOrUpdate == DownloadType.Initialize) ? true : false;

                    //This will be today plus 1 extra day to make sure we get all of today's data (later than UTC)
                    DateTime endDate = DateTime.Today.AddDays(2);

                    //This will be the date on which we will pull data from config
                    DateTime startDate = config.DateToPullDataFrom;

                    if (refreshAllData)
                        barSchema.Reset();

                    // tell database we want it to ready for bulk download, this will trim majority of ineffecient indexes in the database
                    barSchema.Startup();

                    // setting AllowPurge false means that the database purge step will be skipped
                    barSchema.AllowPurge = false;

                    if (config.ClientID.IsBlank())
                        throw new Exception("Client ID value is empty in DownloadData");
                    if (config.Password.IsEmpty())
                        throw new Exception("Password value is empty in DownloadData");

                    ct.ThrowIfCancellationRequested();
                    var symbolData = GetSymbolData(config, ct, exchangeFilterWhiteList, out totalExchangeCount);
                    totalSymbolCount = symbolData.Count;

                    // Get the list of symbols that need to be refreshed (because of splits). If we are doing a full refresh, it is pulling data for them anyway, so we can skip this step.
                    var symbolsToRefresh = new HashSet<int>();
                    if (!refreshAllData)
                    {
                        GetSymbolsListToRefresh(config, config.LastSuccessfulDataUpdate, startDate, symbolsToRefresh, ct);
                    }

                    var GroupedSymbolRequests = GroupSymbolsByEndDate(config, ct, symbolData, refreshAllData, symbolsToRefresh);

                    // Load continuous contract transtion dates
                    var request = new GetAllContinuousContractTransitionDatesRequest()
                    {
                        clientId = config.ClientID,
                        password = config.Password,
                    };
                    var response = DataServiceClient.Invoke(cl => cl.GetAllContinuousContractTransitionDates(request), "DownloadDataAsync");
                    if (response != null)
                    {
                        var td = new TransitionDates();
                        foreach (var item in response.GetAllContinuousContractTransitionDatesResult)
                        {
                            foreach (var symbol in item.TransitionDates)
                            {
                                td.Dates.Add(new DataModel.ContinuousContractTransitionDateData()
                                {
                                    SymbolId = symbol.SymbolID,
                                    Date = symbol.TransitionDate,
                                    SymbolName = symbol.SymbolName
                                });
                            }
                        }
                        // Save local backup file
                        td.SavedToXMLFile(transitionDatesFolderPath);
                    }

                    // Start saving database items asynchronously 
                    StartBackgroundSavesTask();
                    DateTimeOfSymbolsProcessingStart = DateTime.Now;

                    var tasks = new List<Task>();
                    var failedRequests = new List<FailedRequest>();
                    var threadDictCRBData = new ConcurrentDictionary<long, CRBeodCollectionModel>();

                    int i = 0;

                    foreach (var groupedRequest in GroupedSymbolRequests)
                    {
                        i++;
                        // This task launcher will limit how many symbol request threads are going, if we exceed the configured symbolThreadLimit
                        ThrottleSymbolThreads(failedRequests, GroupedSymbolRequests, i);

                        // If we go for a certain amount of time without finishing a request, something could be hung, we'll Abort
                        var incompleteTasks = tasks.Where(x => !x.IsCompleted).ToArray();
                        if (incompleteTasks.Count() >= symbolThreadLimit)
                            if (Task.WaitAny(incompleteTasks, timeoutLimitInSeconds * 1000, ct) == -1)
                                throw new System.TimeoutException(string.Format("Timeout of {0} seconds occurred awaiting symbol thread loop", timeoutLimitInSeconds));

                        // Should be alerted elsewhere if there was a user-stoppage
                        ct.ThrowIfCancellationRequested();

                        // Something weird, very critical happened in the background thread, abort the download
                        if (backgroundSavesAborted)
                            throw new Exception("Background saves aborted, stopping downloads");

                        // Launch Symbol processing task
                        Log.Trace("Starting DownloadSymbolDataTask");
                        var SyncTask = Task.Factory.StartNew(() =>
                        {
                            Log.NameThread("DownloadSymbolDataTask");
                            DownloadSymbolData(config, ct, refreshAllData, endDate, startDate, symbolsToRefresh, failedRequests, threadDictCRBData, groupedRequest);
                        }, tokenSource.Token);
                        tasks.Add(SyncTask);
                    }

                    if (!Task.WaitAll(tasks.ToArray(), timeoutLimitInSeconds * 1000, ct))
                        throw new System.TimeoutException(string.Format("Timeout of {0} seconds occurred awaiting symbol threads", timeoutLimitInSeconds));

                    Log.Info("Total of {0} tasks/requests were made, {1} are going to be retried", tasks.Count, failedRequests.Count);

                    var TaskFaultCount = 0;
                    foreach (var task in tasks)
                    {
                        if (task.IsFaulted)
                        {
                            TaskFaultCount++;
                        }
                    }
                    if (TaskFaultCount > 0)
                    {
                        Log.Error("Task Fault occurred " + TaskFaultCount + " times in method DownloadDataAsync");
                    }

                    //Attempt to retry all tasks/requests that Failed, record fails again and return those to the list

                    var SecondFailureAttempts = new List<FailedRequest>();

                    foreach (var failedReq in failedRequests)
                    {
                        //Build the tracking variables for the method
                        int currentsymbolprocessingcount = failedReq.symbols.Count;
                        int crbfilesremainingtobesaved = 0;
                        SymbolWithEndDate symbolWeDidntComplete = failedReq.symbols.LastOrDefault();

                        // Attempt the reload
                        try
                        {
                            RetrySymbolLoad(config, ct, threadDictCRBData, failedReq, ref crbfilesremainingtobesaved, ref currentsymbolprocessingcount);
                        }
                        catch (Exception e)
                        {
                            SecondFailureAttempts.Add(failedReq);
                            Log.Error(e, "Exception in symbol processing thread on symbol name '{0}'", symbolWeDidntComplete?.SymbolData.Name);
                        }
                    }

                    if (failedRequests.Count > 0)
                    {
                        Log.Info("Total of {0} retries were made, {1} are going to be retried again", failedRequests.Count, SecondFailureAttempts.Count);
                    }

                    // Attempt the reload if it fails, the symbols that failed again need to be split up into pieces to 

                    var failedRequestsSplit = new List<FailedRequest>();

                    foreach (var reqtoseperate in SecondFailureAttempts)
                    {
                        // Seperate out the symbols from FailedRequests so we are only requesting 1 symbol at a time.
                        foreach (var singlerequestsymbol in reqtoseperate.symbols)
                        {
                            var newrequest = new FailedRequest();
                            if (newrequest.symbols == null)
                            {
                                newrequest.symbols = new List<SymbolWithEndDate>();
                            }
                            newrequest.symbols.Add(singlerequestsymbol);

                            var oldrequest = reqtoseperate.request;
                            newrequest.request = new GetPBarsRequest()
                            {
                                clientId = oldrequest.clientId,
                                password = oldrequest.password,
                                duration = oldrequest.duration,
                                symbols = singlerequestsymbol.SymbolData.Id.AsList(),
                                start = oldrequest.start,
                                end = oldrequest.end
                            };

                            failedRequestsSplit.Add(newrequest);
                        }
                    }

                    // loop through all requests
                    foreach (var failedReq in failedRequestsSplit)
                    {
                        //Build the tracking variables for the method
                        int currentsymbolprocessingcount = failedReq.symbols.Count;
                        int crbfilesremainingtobesaved = 0;
                        SymbolWithEndDate symbolWeDidntComplete = failedReq.symbols.LastOrDefault();

                        // Attempt the reload
                        try
                        {
                            RetrySymbolLoad(config, ct, threadDictCRBData, failedReq, ref crbfilesremainingtobesaved, ref currentsymbolprocessingcount);
                        }
                        catch (Exception e)
                        {
                            Log.Error(e, "Exception in symbol processing thread on symbol name '{0}'", symbolWeDidntComplete?.SymbolData.Name);
                            totalErrorCount += currentsymbolprocessingcount;
                            totalSymbolProcessingCount += currentsymbolprocessingcount + crbfilesremainingtobesaved;

                            ProgressUpdate?.Invoke(new DownloadProgressData
                            {
                                errorCount = (currentsymbolprocessingcount),
                                currentSymbolProcessingCount = currentsymbolprocessingcount + crbfilesremainingtobesaved,
                                currentSymbolName = symbolWeDidntComplete.SymbolData.Name
                            });
                        }
                    }

                    // Wait for all threads to complete
                    Task.WaitAll(tasks.ToArray(), timeoutLimitInSeconds * 1000, ct);

                    // tell the savingthread we're done, it will complete up any left overs it has
                    DateTime saveDoneWaitStartTime = DateTime.Now;
                    while (backgroundDatabaseSaves?.Status == TaskStatus.Running)
                    {
                        if (pbarsSaves.Count == 0)
                        {
                            backgroundSavesTokenSource.Cancel();
                            break;
                        }

                        // Something bad happened and the thread never completed, didnt process remaining symbols, abort
                        if ((DateTime.Now - saveDoneWaitStartTime).TotalSeconds > timeoutLimitInSeconds)
                        {
                            backgroundSavesTokenSource.Cancel();
                            Log.Error("Timeout on waiting for backgroundDatabaseSaves to complete");
                            break;
                        }

                        Thread.Sleep(100);
                    }
                    backgroundDatabaseSaves?.Wait(timeoutLimitInSeconds * 1000);
                    if (pbarsSaves.Count > 0)
                    {
                        int missingSymbolPbarCount = pbarsSaves.Count;
                        totalErrorCount += missingSymbolPbarCount;
                        ProgressUpdate?.Invoke(new DownloadProgressData
                        {
                            errorCount = missingSymbolPbarCount
                        });
                        Log.Error($"There were {missingSymbolPbarCount} symbols with unsaved pbars after the {nameof(backgroundDatabaseSaves)} closed");
                    }

                    DateTimeOfCompletion = DateTime.Now;
                    completedType = DownloadCompletedType.Success;

                    string msg = String.Format("{0:%m} minutes, {0:%s} seconds. ", TimeSpanOfProgress);
                    Log.Info("Download Successfully completed." + " Total Exchanges: " + totalExchangeCount +
                        ", Total Symbols selected: " + totalSymbolCount + ", Total Symbols processed: " + totalSymbolProcessingCount +
                        ", Failed Symbol loads: " + totalErrorCount + ", Total Runtime: " + msg);
                }
                catch (OperationCanceledException e)
                {
                    completedType = DownloadCompletedType.UserAbort;
                    Log.Info("User aborted the download." + " Total Exchanges: " + totalExchangeCount +
                        ", Total Symbols selected: " + totalSymbolCount + ", Total Symbols processed: " + totalSymbolProcessingCount +
                        ", Failed Symbol loads: " + totalErrorCount + ", Total Runtime: " + String.Format("{0:%m} minutes, {0:%s} seconds. ", TimeSpanOfProgress));
                }
                catch (AggregateException e)
                {
                    completedType = DownloadCompletedType.UserAbort;
                    Log.Info("User aborted the download." + " Total Exchanges: " + totalExchangeCount +
                        ", Total Symbols selected: " + totalSymbolCount + ", Total Symbols processed: " + totalSymbolProcessingCount +
                        ", Failed Symbol loads: " + totalErrorCount + ", Total Runtime: " + String.Format("{0:%m} minutes, {0:%s} seconds. ", TimeSpanOfProgress));
                }
                catch (Exception e)
                {
                    if (e.Message.StartsWith("Invalid client license"))
                    {
                        completedType = DownloadCompletedType.InvalidClientLicense;
                    }
                    else
                    {
                        completedType = DownloadCompletedType.GeneralError;
                    }
                    string msg = "Exception in DownloadDataAsync.";
                    msg += " Total Exchanges: " + totalExchangeCount;
                    msg += ", Total Symbols selected: " + totalSymbolCount;
                    msg += ", Total Symbols processed: " + totalSymbolProcessingCount;
                    msg += ", Failed Symbol loads: " + totalErrorCount;
                    msg += ", Total Runtime: " + String.Format("{0:%m} minutes, {0:%s} seconds. ", TimeSpanOfProgress);
                    Log.Error(e, msg);
                }
                finally
                {
                    // Cleanup background info
                    backgroundSavesTokenSource.Cancel();

                    // Fire result on Completion event
                    Completed?.Invoke(exchangeFilterWhiteList);
                }
            });

            return t;
        }

        // Requests the bars for one group of symbols, the request is recorded as failed if it throws
        private void DownloadSymbolData(ConfigSettingsModel config, CancellationToken ct, bool refreshAllData, DateTime endDate, DateTime startDate, HashSet<int> symbolsToRefresh, List<FailedRequest> failedRequests, ConcurrentDictionary<long, CRBeodCollectionModel> threadDictCRBData, List<SymbolWithEndDate> groupedRequest)
        {
            int currentSymbolProcessingCount = 0;

            var pbarsRequest = new GetPBarsRequest()
            {
                start = DateTime.Today,
                symbols = new List<int>()
            };

            try
            {
                var barsRequests = groupedRequest.Select(sym => new GetBarsRequest()
                {
                    symbols = sym.SymbolData.Id.AsList(),
                    clientId = config.ClientID,
                    password = config.Password,
                    duration = BarDuration.Day,
                    start = (!refreshAllData && !symbolsToRefresh.Contains(sym.SymbolData.Id))
                        ? (sym.LastBarDateTime.HasValue ? sym.LastBarDateTime.Value.AddDays(-daysToGoBack) : startDate)
                        : startDate,
                    end = endDate
                }).ToList();

                // Combine the single symbol requests into one request starting at the earliest date
                foreach (var barsRequest in barsRequests)
                {
                    pbarsRequest.clientId = barsRequest.clientId;
                    pbarsRequest.duration = barsRequest.duration;
                    pbarsRequest.end = barsRequest.end;
                    pbarsRequest.password = barsRequest.password;
                    pbarsRequest.symbols.AddRange(barsRequest.symbols);
                    if (barsRequest.start < pbarsRequest.start)
                    {
                        pbarsRequest.start = barsRequest.start;
                    }
                }

                string lastSymbolName = groupedRequest.LastOrDefault()?.SymbolData.Name;
                RequestAndSaveSymbolData(pbarsRequest, config, ct, groupedRequest, threadDictCRBData);
                currentSymbolProcessingCount += groupedRequest.Count;
                ProgressUpdate?.Invoke(new DownloadProgressData
                {
                    currentSymbolProcessingCount = currentSymbolProcessingCount,
                    currentSymbolName = lastSymbolName
                });
            }
            catch (AggregateException)
            {
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                Log.Error(e, "Exception in symbol processing thread");
                lock (failedRequests)
                {
                    failedRequests.Add(new FailedRequest
                    {
                        request = pbarsRequest,
                        symbols = groupedRequest
                    });
                }
            }
        }

        // Reduces the symbol thread limit and pauses briefly whenever new failed requests appear,
        // and raises it back toward the configured limit after a minute without new failures.
        // Aborts the download once more than 50 requests have failed.

        private void ThrottleSymbolThreads(List<FailedRequest> failedRequests, List<List<SymbolWithEndDate>> GroupedSymbolRequests, int currentRequestNumber)
        {
            if (failedRequests.Count > 50)
            {
                var remainingsymbolcount = GroupedSymbolRequests.Select((x, i) => new { Index = i, Value = x })
                                               .Where(x => x.Index >= currentRequestNumber - 1)
                                               .Select(x => x.Value)
                                               .Sum(x => x.Count);

                int symbolcountwehaventrequested;
                lock (failedRequests)
                {
                    symbolcountwehaventrequested = failedRequests.Sum(x => x.symbols.Count);
                }

                DownloadProgressData progress = new DownloadProgressData
                {
                    errorCount = (symbolcountwehaventrequested + remainingsymbolcount)
                };
                totalErrorCount += progress.errorCount;
                ProgressUpdate?.Invoke(progress);

                throw new Exception("Aborting downloads due to over 20 failed requests having occurred.");
            }

            if (previousFailedRequests != failedRequests.Count) // Reduce SymbolThreadLimit
            {
                if (symbolThreadLimit > 1) // but don't reduce below 1
                {
                    --symbolThreadLimit;
                    Log.Warning("Reduced SymbolThreadLimit to {0} due to failedRequests.Count = {1}", symbolThreadLimit, failedRequests.Count);
                }

                Thread.Sleep(rnd.Next(1000, 5000));

                previousFailedRequests = failedRequests.Count;
                previousSymbolThreadLimitChangeTime = DateTime.Now;
            }
            else if ((DateTime.Now - previousSymbolThreadLimitChangeTime) > TimeSpan.FromMinutes(1) && symbolThreadLimit < configuredSymbolThreadLimit)
            {
                symbolThreadLimit++;
                previousSymbolThreadLimitChangeTime = DateTime.Now;
            }
        }



        private List<List<SymbolWithEndDate>> GroupSymbolsByEndDate(ConfigSettingsModel config, CancellationToken ct, List<SymbolWithEndDate> unorderedListOfSymbols, bool refreshAllData, HashSet<int> symbolsToRefresh)
        {
            Log.Trace("GroupSymbolsByEndDate - Starting with {0} unordered symbols", unorderedListOfSymbols.Count);

            // Filter out symbols that are not part of active contracts anymore
            List<SymbolWithEndDate> newSymbolsListWithRemovesForTesting = new List<SymbolWithEndDate>();
            var allsymbolscount = new List<SymbolWithEndDate>(unorderedListOfSymbols);
            var removedContracts = 0;
            int totalFutureContracts = 0;
            int totalFutureContractsLast7DaysInclusive = 0;
            int totalFutureContactsBasedOnLastSuccessfulDataUpdate = 0;
            int secondContractDaysFirstPassFilter = -7;
            

            foreach (SymbolWithEndDate SymbolWithEndDate in allsymbolscount)
            {
                bool includeSymbolForDownload = true;
                SymbolData SymbolData = SymbolWithEndDate.SymbolData;
                bool shouldUpdateDueToSplitOrUpdateAll = refreshAllData || symbolsToRefresh.Contains(SymbolData.Id);

                // Filter for Active contracts only, this logic filters incoming datasets containing multiple ticker types into the one(s) we are interested in
                if (SymbolData.ContractType == ContractTypes.FutureContract)
                {
                    includeSymbolForDownload = false;
                    totalFutureContracts += 1;

                    if (SymbolData.ContractExpirationDate >= DateTime.Today.AddDays(secondContractDaysFirstPassFilter))
                    {
                        includeSymbolForDownload = true;
                        totalFutureContractsLast7DaysInclusive += 1;
                    }
                    else
                    {
                        if (config.LastSuccessfulDataUpdate.HasValue && SymbolData.ContractExpirationDate >= (config.LastSuccessfulDataUpdate.Value.AddDays(secondContractDaysFirstPassFilter)))
                        {
                            includeSymbolForDownload = true;
                            totalFutureContactsBasedOnLastSuccessfulDataUpdate += 1;
                        }
                        else if (SymbolData.ContractExpirationDate >= config.DateToPullDataFrom.AddDays(secondContractDaysFirstPassFilter))
                        {
                            if (shouldUpdateDueToSplitOrUpdateAll)
                            {
                                includeSymbolForDownload = true;
                            }
                        }
                    }
                }

                if (includeSymbolForDownload)
                {
                    newSymbolsListWithRemovesForTesting.Add(SymbolWithEndDate);
                }
                else
                {
                    removedContracts += 1;
                }
            }

            Log.Trace("GroupSymbolsByEndDate - Ending with {0} ordered symbols from a total of {1} symbols. TotalContracts {2}  Removed Contracts {3}  FutureContracts {4}  ActiveContracts {5}",
                         newSymbolsListWithRemovesForTesting.Count, unorderedListOfSymbols.Count, totalFutureContracts, removedContracts, totalFutureContractsLast7DaysInclusive, totalFutureContactsBasedOnLastSuccessfulDataUpdate);

            var SymbolProgressData = new DownloadProgressData
            {
                totalSymbols = newSymbolsListWithRemovesForTesting.Count
            };
            ProgressUpdate?.Invoke(SymbolProgressData);

            List<List<SymbolWithEndDate>> GroupedSymbolRequests = new List<List<SymbolWithEndDate>>();

            // Group by date
            var groupedSymbolData = newSymbolsListWithRemovesForTesting.GroupBy(x => x.LastBarDateTime);
            foreach (var item in groupedSymbolData)
            {
                var groupedResult = item.Select((x, i) => new { Index = i, Value = x })
                                               .GroupBy(x => x.Index / amountOfSymbolsToRequest)
                                               .Select(x => x.Select(v => v.Value).ToList())
                                               .ToList();

                foreach (var list in groupedResult)
                    GroupedSymbolRequests.Add(list);
            }


            // Randomize the request list to minimize overlap of 2+ CRBEOD files that need to be parsed while we save
            GroupedSymbolRequests = GroupedSymbolRequests.OrderBy(x => Guid.NewGuid()).ToList();

            Log.Trace("ReordGroupSymbolsByEndDateerSymbols - {0} requests will be made from {1} symbols. ", GroupedSymbolRequests.Count, newSymbolsListWithRemovesForTesting.Count);

            return GroupedSymbolRequests;
        }

        // Retries a failed request and reports the progress for its symbols
        private void RetrySymbolLoad(ConfigSettingsModel config, CancellationToken ct, ConcurrentDictionary<long, CRBeodCollectionModel> threadDictCRBData, FailedRequest failedReq, ref int crbFilesRemainingToBeSaved, ref int currentSymbolProcessingCount)
        {
            if ((failedReq?.symbols).IsNone())
            {
                Log.Error("No symbols in retry attempt");
                return;
            }

            // Attempt the reload
            RequestAndSaveSymbolData(failedReq.request, config, ct, failedReq.symbols, threadDictCRBData);
            ProgressUpdate?.Invoke(new DownloadProgressData
            {
                currentSymbolProcessingCount = currentSymbolProcessingCount,
                currentSymbolName = failedReq.symbols.LastOrDefault()?.SymbolData.Name
            });
        }

        // Requests the pbars for the symbols and queues them for the background database saves
        void RequestAndSaveSymbolData(GetPBarsRequest request, ConfigSettingsModel config, CancellationToken ct, List<SymbolWithEndDate> requestSymbolList, ConcurrentDictionary<long, CRBeodCollectionModel> threadDictCRBData)
        {
            // Attempt to get data from Azure the pbars utilizing the Invoke portion of DataServiceClient so that we can retry if we receive a WCF error
            var response = DataServiceClient.Invoke(cl => cl.GetPBars(request), "RequestAndSaveSymbolData");

            //pbar dictionary
            var pBarDictionary = new Dictionary<long, List<PBar>>();


            foreach (PBarData pbarData in response.GetPBarsResult)
            {
                // At this point, transform the PBarData objects into DataModel.PBar objects
                PBar pbar = PBarDataToPBar(pbarData);

                if (!pBarDictionary.ContainsKey(pbarData.SymbolId))
                {
                    pBarDictionary.Add(pbarData.SymbolId, new List<PBar>());
                }

                pBarDictionary[pbarData.SymbolId].Add(pbar);
            }

            foreach (var pBars in pBarDictionary)
            {
                // Enqueue for saving by the background thread
                pbarsSaves.Enqueue(pBars.Value);
            }

            Interlocked.Add(ref totalSymbolProcessingCount, requestSymbolList.Count);
        }


        // Converts bar data from the service into a CRBeod model
        private static CRBeodModel LoadCRBeodFromAzureData(float ProviderOffset, BarData item, ContractTypes ct)
        {
            CRBeodModel CRBModel = new CRBeodModel();

            // Prevent a 0 provider offset from ruining our calculations
            ProviderOffset = (ProviderOffset == 0) ? 1 : ProviderOffset;

            // Requested Adjustment: Adjust the price data pulled from .CRBEOD files to be scaled to the same thousands as Eodata. We don't need to have this any more accurate than about 3-4 digits after the decimal point and we get a little more precision than Eodata
            CRBModel.Close = item.ClosePrice / ProviderOffset;
            CRBModel.High = item.HighPrice / ProviderOffset;
            CRBModel.Low = item.LowPrice / ProviderOffset;
            CRBModel.Open = item.OpenPrice / ProviderOffset;

            CRBModel.OpenInterest = item.OpenInterest;
            CRBModel.Volume = item.Volume;

            int daykey = item.Key;
            DateTime date1 = new DateTime(1970, 1, 1);
            DateTime date = date1.AddMinutes(daykey);

            CRBModel.DayDateTime = date;
            return CRBModel;
        }

        // Transform PBarData into a PBar  (PBar object is richer are more conveniently designed to be saved into the database)
        private static PBar PBarDataToPBar(PBarData pbarData)
        {
            var pBar = new PBar()
            {
                Duration = BarDuration.Day,
                SymbolId = pbarData.SymbolId,
                Open = pbarData.OpenPrice,
                High = pbarData.HighPrice,
                Low = pbarData.LowPrice,
                Close = pbarData.ClosePrice,
                Volume = pbarData.Volume,
                OpenInterest = pbarData.OpenInterest,
                PHigh = pbarData.PHigh ?? 0,
                PLow = pbarData.PLow ?? 0,
                PTypical = pbarData.PTypical ?? 0,
                PStrength = pbarData.PStrength ?? 0,
                PTypical2 = pbarData.PTypical2 ?? 0,
                PTypical3 = pbarData.PTypical3 ?? 0,
                PRelativeStrength = pbarData.PRelativeStrength ?? 0,
                StartTime = BarHelper.ConvertKeyToDate(pbarData.Key)
            };

            return pBar; // Return converted bar
        }

        private static void GetSymbolsListToRefresh(ConfigSettingsModel config, DateTime? lastExecution, DateTime StartDate, HashSet<int> symbolsToRefresh, CancellationToken ct)
        {
            //Call task service method
            var reqPendingTasks_Sym = new GetPendingTasksRequest();
            var symbolsplitdto = new TaskSymbolSplitDTO()
            {
                DateCreatedUTC = lastExecution ?? StartDate,
                EffectiveDateUTC = lastExecution ?? StartDate,
                TaskTypeId = TaskTypes.SymbolSplit
            };

            reqPendingTasks_Sym.taskTypeId = TaskTypes.SymbolSplit;
            reqPendingTasks_Sym.clientId = config.ClientID;
            reqPendingTasks_Sym.password = config.Password;
            reqPendingTasks_Sym.lastRanTask = symbolsplitdto;

            var taskSplit = DataServiceClient.Invoke(cl => cl.GetPendingTasks(reqPendingTasks_Sym), "GetSymbolsListToRefresh");

            foreach (TaskSymbolSplitDTO symbolSplitDataDTO in taskSplit.GetPendingTasksResult.OfType<TaskSymbolSplitDTO>())
            {
                symbolsToRefresh.Add(symbolSplitDataDTO.SymbolId);
            }

            ct.ThrowIfCancellationRequested();


            //Call task service method
            var reqPendingTasks_Bar = new GetPendingTasksRequest();
            var taskdeletebardatadto = new TaskDeleteBarDataDTO()
            {
                DateCreatedUTC = lastExecution ?? StartDate,
                EffectiveDateUTC = lastExecution ?? StartDate,
                TaskTypeId = TaskTypes.BarDataDelete,
                DurationType = BarDuration.Day,
            };

            reqPendingTasks_Bar.taskTypeId = TaskTypes.BarDataDelete;
            reqPendingTasks_Bar.clientId = config.ClientID;
            reqPendingTasks_Bar.password = config.Password;
            reqPendingTasks_Bar.lastRanTask = taskdeletebardatadto;

            var taskBarList = DataServiceClient.Invoke(cl => cl.GetPendingTasks(reqPendingTasks_Bar), "GetSymbolsListToRefresh");

            foreach (TaskDeleteBarDataDTO taskBar in taskBarList.GetPendingTasksResult)
            {
                ct.ThrowIfCancellationRequested();

                foreach (int symbolSplitDataDTO in taskBar.SymbolIds)
                {
                    symbolsToRefresh.Add(symbolSplitDataDTO);
                }
            }

        }

        public List<SymbolWithEndDate> GetSymbolData(ConfigSettingsModel config, CancellationToken ct, List<ExchangeItem> exchangeFilterWhiteList, out int exchangeCount)
        {
            exchangeCount = 0;
            //Get Providers
            var providerRequest = new GetProvidersRequest()
            {
                clientId = config.ClientID,
                password = config.Password
            };
            var providers = DataServiceClient.Invoke(cl => cl.GetProviders(providerRequest), "GetSymbolData");

            var providerId = DataProviders.None;

            foreach (ProviderDTO provider in providers.GetProvidersResult)
            {
                ct.ThrowIfCancellationRequested();

                if (provider.Name.Contains("CRBeod"))
                {
                    providerId = provider.ProviderId;
                }
            }

            //Get Exchanges
            var exchangeRequest = new GetExchangesRequest()
            {
                clientId = config.ClientID,
                password = config.Password
            };

            var exchanges = DataServiceClient.Invoke(cl => cl.GetExchanges(exchangeRequest), "GetSymbolData");

            //Update Exchanges - In case of new exchange introduction, our filter list will automatically update to include the new exchange in the download
            ExchangesHelper.AddMissingExchanges(config, exchanges.GetExchangesResult);

            //Get Symbols
            var retVal = new List<SymbolWithEndDate>();
            foreach (ExchangeDTO exchange in exchanges.GetExchangesResult)
            {
                if (!exchange.Name.IsSame("NONE"))
                {
                    ct.ThrowIfCancellationRequested();

                    // Use the exchange filter whitelist from the test tool controller model to determine which exchanges to download
                    var exchangeItem = exchangeFilterWhiteList.FirstOrDefault(ex => ex.ExchangeID == exchange.Id);

                    if (exchangeItem != null) // Currently, all symbols under the exchange are requested
                    {
                        exchangeCount++;

                        var symbolsRequest = new GetSymbolsRequest()
                        {
                            clientId = config.ClientID,
                            password = config.Password,
                            exchangeId = exchange.Id,
                            providerId = providerId
                        };

                        var symbols = DataServiceClient.Invoke(cl => cl.GetSymbols(symbolsRequest), "GetSymbolData");
                        retVal.AddRange(symbols.GetSymbolsResult.Select(s => new SymbolWithEndDate(s, exchangeItem.LastDownloadDateTime)));
                        var ExchangeProgressData = new DownloadProgressData
                        {
                            totalExchanges = 1
                        };
                        ProgressUpdate?.Invoke(ExchangeProgressData);
                    }
                }
            }
            return retVal;
        }


        // Saves the pbars to the database, making up to 3 attempts
        void PBarSave(List<PBar> item)
        {
            for (int errorcount = 0; errorcount < 3; )
            {
                try
                {
                    errorcount++;
                    using (Log.StartTimer("Saving {0} bars", item.Count()))
                    {
                        barSchema.FastBarSymbolInsert(item);
                    }
                    break;
                }
                catch (Exception e)
                {
                    if (errorcount >= 3)
                    {
                        Log.Error(e, "Write exception on DB occurred for PBar, failed after 3 attempts");
                        throw new Exception("Failed to write to DB", e);
                    }

                    Thread.Sleep(5);
                    Log.Error(e, "Write exception on DB occurred for PBar, will attempt to write again");
                    continue;
                }
            }
        }


        private void StartBackgroundSavesTask()
        {
            backgroundDatabaseSaves = Task.Factory.StartNew(() =>
            {
                try
                {
                    Log.NameThread("DBSaves");

                    while (!backgroundSavesTokenSource.IsCancellationRequested) // Run until cancelled
                    {
                        List<PBar> pbarsTotal;  // Here we pass in the list of PBars to be saved
                        List<PBar> pbarsSavesAggregate = new List<PBar>();

                        // we want to make sure that we stop before our list grows too large
                        while (pbarsSavesAggregate.Count < 100000 && !backgroundSavesTokenSource.IsCancellationRequested && pbarsSaves.TryDequeue(out pbarsTotal))
                        {
                            pbarsSavesAggregate.AddRange(pbarsTotal);
                        }

                        if (pbarsSavesAggregate.Any())
                        {
                            PBarSave(pbarsSavesAggregate);
                        }

                        Thread.Sleep(100);
                    }
                }
                catch (Exception e)
                {
                    Log.Error(e);
                }

                // Release the thread that saves files and writes data to the database
                barSchema.FastBarSymbolInsertClose();
                // Toggle this bool when we leave our loop, if this happens, it doesnt end up getting a chance to complete its jobs
                backgroundSavesAborted = true;
            });
        }

        public event WebServiceWrapperProgress ProgressUpdate;
        public delegate void WebServiceWrapperProgress(DownloadProgressData currentSymbolProcessingData);

        public event WebServiceCompleted Completed;
        public delegate void WebServiceCompleted(List<ExchangeItem> DownloadedExchangeIDs);

        public TimeSpan TimeSpanOfProgress
        {
            get
            {
                if (DateTimeOfStart == null)
                {
                    return TimeSpan.Zero;
                }
                else
                {
                    return (DateTimeOfCompletion ?? DateTime.Now) - DateTimeOfStart.Value;
                }
            }
        }
    }
}
