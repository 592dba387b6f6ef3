/*
 * A single shared registry of started services. XService.Start adds each service itself. StopAll
 * stops every registered service, grouped by StopPrior, from the lowest enum value to the highest.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace ClientServerCommon
{
    public class XServiceManager
    {
        protected static XServiceManager instance;
        public static XServiceManager Instance
        {
            get
            {
                // Created on first access.
                if (instance == null)
                {
                    instance = new XServiceManager();
                }

                return instance;
            }
        }

        private List<XService> xserviceList = new List<XService>();

        public void StopAll()
        {
            Array allPrior = Enum.GetValues(typeof(XPrior));
            // Every priority scans the whole list, so services with the same priority stop in the
            // order they were registered. Stopping a service does not remove it from the list.
            foreach (XPrior prior in allPrior)
            {
                LogUtilServer.All.InfoFormat("Stop All Service : <{0}> ", prior);
                foreach (var service in xserviceList)
                {
                    if (service.StopPrior == prior)
                    {
                        service.Stop();
                    }
                }
            }
        }

        public void AddService(XService service)
        {
            lock (xserviceList)
            {
                xserviceList.Add(service);
            }
        }

        public void RemoveService(XService service)
        {
            lock (xserviceList)
            {
                xserviceList.Remove(service);
            }
        }

        public XService GetService(XService service)
        {
            // Matches by reference: it returns the same instance if that instance is registered,
            // and null otherwise.
            return xserviceList.Find((p) => p == service);
        }
    }
}
