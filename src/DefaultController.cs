/*
 * Small diagnostic endpoints: an empty 200 reply and three routes that return the server's local
 * clock, where nextday adds one calendar day.
 */
using System;
using System.Net.Http;
using System.Web.Http;

namespace BridaRia.Controllers
{
    public class DefaultController : ApiController
    {
        public IHttpActionResult GetInfo()
        {
            return Ok();
        }

        [Route("api/default/day")]
        public DateTime GetDay()
        {
            return DateTime.Now;
        }

        [Route("api/default/nextday")]
        public DateTime GetNextDay()
        {
            return DateTime.Now.AddDays(1);
        }

        /// <summary>
        /// Returns the same value as GetDay, and both use local time, not UTC.
        /// </summary>
        [Route("api/default/serverdate")]
        public DateTime GetServerDate()
        {
            return DateTime.Now;
        }
    }
}
