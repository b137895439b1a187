/*
 * Checks for, starts, stops and restarts Windows services by name through ServiceController,
 * logging failures through LogUtil rather than throwing. Run and Stop block until the service
 * reaches the state they wait for, and Restart calls Stop and then Run.
 */
using System;
using System.ServiceProcess;

namespace VeldaRen
{
    public class ServiceUtil
    {
        /// <summary>
        /// Scans all installed services and compares ServiceName case-insensitively; a display name
        /// does not match, and a null name ends in the catch with false.
        /// </summary>
        public bool IsExsit(string sServiceName)
        {
            bool bRet = false;
            try
            {
                //获得服务实例
                var services = ServiceController.GetServices();

                foreach (var service in services)
                {
                    if (service.ServiceName.ToLower() == sServiceName.ToLower())
                    {
                        bRet = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                bRet = false;
                LogUtil.Error("ServiceUtil", "IsExsit fail:" + ex.Message);
            }
            return bRet;
        }

        /// <summary>
        /// 运行服务
        /// </summary>
        /// <param name="sServiceName"></param>
        public void Run(string sServiceName)
        {
            try
            {
                var oController = new ServiceController(sServiceName);
                // Start throws if the service is already running; that error is only logged.
                // Waits until the service is Running, or until it falls back to Stopped during startup.
                oController.Start();
                // ServiceController caches the status it last read, so Refresh is needed before
                // each check or the loop would never see a change.
                oController.Refresh();
                // Polls every 250 ms with no time limit, so a service that stays in a pending
                // state keeps this call waiting.
                while (oController.Status != ServiceControllerStatus.Running && oController.Status != ServiceControllerStatus.Stopped)
                {
                    System.Threading.Thread.Sleep(250);//等待中...
                    oController.Refresh();
                }
                if (oController.Status == ServiceControllerStatus.Stopped)
                {
                    LogUtil.Error("ServiceUtil", "Run fail: service stopped during startup");
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("ServiceUtil", "Run fail:" + ex.Message);
            }
        }

        /// <summary>
        /// 停止服务
        /// </summary>
        /// <param name="sServiceName"></param>
        public void Stop(string sServiceName)
        {
            try
            {
                var oController = new ServiceController(sServiceName);
                // Only a Running service is stopped; paused or pending services are left as they
                // are.
                if (oController.Status == ServiceControllerStatus.Running)
                {
                    oController.Stop();
                    // Waits with no timeout until the service reports Stopped.
                    oController.WaitForStatus(ServiceControllerStatus.Stopped);//等待中...
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("ServiceUtil", "Stop fail:" + ex.Message);
            }
        }

        /// <summary>
        /// 重启服务
        /// </summary>
        /// <param name="sServiceName"></param>
        public void Restart(string sServiceName)
        {
            try
            {
                // Stop and Run each catch and log their own errors, so Run is attempted even when
                // Stop failed.
                Stop(sServiceName);
                Run(sServiceName);
            }
            catch (Exception ex)
            {
                LogUtil.Error("ServiceUtil", "Restart fail:" + ex.Message);
            }
        }
    }
}
