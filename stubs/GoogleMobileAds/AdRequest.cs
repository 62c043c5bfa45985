// Stands in for Google Mobile Ads' AdRequest and its Builder: the targeting that
// AnalyticsManager.CreateAdRequest puts on a request.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Built only through Builder. The stand-in serves every request alike, so the values are kept
    /// but not read.
    /// </summary>
    public class AdRequest
    {
        private readonly List<string> m_TestDevices = new List<string>();
        private readonly List<string> m_Keywords = new List<string>();
        private readonly Dictionary<string, string> m_Extras = new Dictionary<string, string>();
        private Gender m_Gender;
        private DateTime? m_Birthday;
        private bool? m_ChildDirected;

        private AdRequest()
        {
        }

        public class Builder
        {
            private readonly AdRequest m_Request = new AdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                m_Request.m_TestDevices.Add(deviceId);
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                m_Request.m_Keywords.Add(keyword);
                return this;
            }

            public Builder SetGender(Gender gender)
            {
                m_Request.m_Gender = gender;
                return this;
            }

            public Builder SetBirthday(DateTime birthday)
            {
                m_Request.m_Birthday = birthday;
                return this;
            }

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                m_Request.m_ChildDirected = tagForChildDirectedTreatment;
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                m_Request.m_Extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return m_Request;
            }
        }
    }
}
