/*
 * Holds a user id and a source name and converts them to and from JSON. DeserializeJson reads both
 * strings and calls OnDeserialized before returning, while SerializeJson writes a "_t" type tag
 * plus only the fields that are not null. GetPartnerKind maps the source string onto a PartnerKind
 * value.
 */
using DaldeRio.Core;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using Boomlagoon.JSON;

//------------------GAME MODELS----------------------//
public class AuthorizationInfo:RequestDecoder<AuthorizationInfo> {
	public string uid;
	public string source;
	public AuthorizationInfo() {
	}
	
	public AuthorizationInfo(string uid, string source) {
		this.uid = uid;
		this.source = source;
	}
	public static AuthorizationInfo Deserialize(string s) {
		return DeserializeJson(JsonObject.Parse(s));
	}
	
	public static AuthorizationInfo DeserializeJson(JsonObject source) {
		// A null JSON object gives a null result rather than an empty instance.
		if (source == null) {
			return null;
		}
		AuthorizationInfo ret = new AuthorizationInfo();
		ret.uid = source.GetString("uid");
		ret.source = source.GetString("source");
		ret.OnDeserialized ();
		return ret;
	}
	
	public override string Serialize() {
		return SerializeJson().ToString();
	}
	
	public JsonObject SerializeJson() {
		JsonObject ret = new JsonObject();
		
		ret.Add("_t", "AuthorizationInfo");
		
		if(uid != null) {
			ret.Add("uid", uid);
		}
		
		if(source != null) {
			ret.Add("source", source);
		}
		
		return ret;
	}
	
	public PartnerKind GetPartnerKind() {
		// Matching is exact and case-sensitive, so "facebook" does not match "FACEBOOK".
		switch (source)
		{
		case "FACEBOOK":
			return PartnerKind.Facebook;
		case "GOOGLE":
			return PartnerKind.GooglePlus;
		case "ODNOKLASSNIKI_RU":
			return PartnerKind.OkAndroid;
		case "KAKAO":
			return PartnerKind.Kakao;
		case "AMAZON":
			return PartnerKind.Amazon;
		// Any unlisted source, including a null one, lands here and throws.
		default:
			throw new NotImplementedException ();
		}
	}
}
