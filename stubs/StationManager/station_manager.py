# Stand-in for the station manager SOAP service (CncMeeting.StationManager) that
# src/Forms/CallenoWebServicesCE/StationManagerService.cs calls: SOAP 1.1 RPC/encoded over HTTP.
# CNC stations put their state per station name; clients read it back.
# Usage: python3 station_manager.py PORT   (listens on 127.0.0.1:PORT, any path)
import sys, threading, http.server, xml.etree.ElementTree as ET
from xml.sax.saxutils import escape

ENV, ENC, XSI = ('{http://schemas.xmlsoap.org/soap/envelope/}', '{http://schemas.xmlsoap.org/soap/encoding/}',
                 '{http://www.w3.org/2001/XMLSchema-instance}')
OPS = 'http://schemas.microsoft.com/clr/nsassem/CncMeeting.StationManager/CncMeeting'
TYPES = ('http://schemas.microsoft.com/clr/nsassem/CncMeeting/CncMeeting%2C%20Version%3D1.0.1153.18882'
         '%2C%20Culture%3Dneutral%2C%20PublicKeyToken%3Dnull')
FIELDS = {'CncState': [('State', 'long[]')],
          'ControllerData': [('MachineID', 'string'), ('Location', 'string'), ('Version', 'string'), ('ParamSize', 'long')],
          'CncTimerCounter': [('State', 'int'), ('Type', 'int'), ('Setting', 'long'), ('Present', 'long')],
          'CncParamItem': [('PNo', 'long'), ('Pvalue', 'long')],
          'Request': [('action', 'string'), ('arguments', 'string[]')]}
# put<area>(station, start, length, values) writes a range; get_Controller<name>(station, Start, Length) reads it
AREAS = {'ParamDataNo': 'long', 'ParamDataValue': 'long', 'SysData': 'long', 'GlobalVars': 'string',
         'IBitsData': 'int', 'OBitsData': 'int', 'CBitsData': 'int', 'SBitsData': 'int', 'ABitsData': 'int',
         'RegisterData': 'long', 'RegistryData': 'long'}
GETS = {'get_ControllerIBits': 'IBitsData', 'get_ControllerOBits': 'OBitsData', 'get_ControllerCBits': 'CBitsData',
        'get_ControllerSBits': 'SBitsData', 'get_ControllerABits': 'ABitsData', 'get_ControllerRegister': 'RegisterData',
        'get_ControllerRegistry': 'RegistryData', 'get_ControllerSysData': 'SysData', 'get_ControllerGlobalVars': 'GlobalVars'}
# the client has no put for these, so a station never holds any
NONE_PUT = {'getRequestList': 'Request[]', 'get_ControllerTimer': 'CncTimerCounter[]',
            'get_ControllerCounter': 'CncTimerCounter[]', 'get_ControllerProgText': 'string[]'}
stations, lock = {}, threading.Lock()


def decode(e, ids):
    if e.get('href'):
        e = ids[e.get('href')[1:]]
    if e.get(XSI + 'nil') == 'true':
        return None
    if e.get(ENC + 'arrayType') is not None:
        return [decode(c, ids) for c in e]
    if len(e) or e.get(XSI + 'type', '').split(':')[-1] in FIELDS:
        return {c.tag.split('}')[-1]: decode(c, ids) for c in e}
    return e.text or ''


def encode(name, t, v):
    if v is None:
        return '<%s xsi:nil="true"/>' % name
    if t.endswith('[]'):
        et = t[:-2]
        items = ''.join(encode('Item', et, x) for x in v)
        return '<%s xsi:type="soapenc:Array" soapenc:arrayType="%s:%s[%d]">%s</%s>' % (
            name, 't' if et in FIELDS else 'xsd', et, len(v), items, name)
    if t in FIELDS:
        body = ''.join(encode(f, ft, v[f]) for f, ft in FIELDS[t] if v.get(f) is not None)
        return '<%s xsi:type="t:%s">%s</%s>' % (name, t, body, name)
    return '<%s xsi:type="xsd:%s">%s</%s>' % (name, t, escape(str(v)), name)


def call(op, a):
    """Returns (return type, value), or None for a void operation."""
    if op == 'getStationList':
        return 'string[]', sorted(stations)
    if op == 'get_ControllerConnectionStatus':
        return 'int', 1 if a[0] in stations else 0
    if op.startswith('put'):
        st, what = stations.setdefault(a[0], {}), op[3:]
        if what in ('ControllerInfo', 'CncState', 'PendingAlarm', 'HistoryAlarm'):
            st[what] = a[1]
        elif what in AREAS:
            mem = st.setdefault(what, {})
            for i, x in enumerate((a[3] or [])[:int(a[2])]):
                mem[int(a[1]) + i] = x
        else:
            raise KeyError(op)
        return None
    st = stations.get(a[0], {})
    rng = range(int(a[1]), int(a[1]) + int(a[2])) if len(a) == 3 else None
    if op == 'getCncState':
        return 'CncState', st.get('CncState')
    if op == 'getPartCncState':
        return 'long[]', ((st.get('CncState') or {}).get('State') or [])[rng.start:rng.stop]
    if op == 'get_Controller_Info':
        return 'ControllerData', st.get('ControllerInfo')
    if op in ('get_PendingAlarm', 'get_HistoryAlarm'):
        return 'string[]', st.get(op[4:], [])
    if op in GETS:
        t, mem = AREAS[GETS[op]], st.get(GETS[op], {})
        return t + '[]', [mem.get(i, None if t == 'string' else 0) for i in rng]
    if op == 'get_ControllerParam':
        no, val = st.get('ParamDataNo', {}), st.get('ParamDataValue', {})
        return 'CncParamItem[]', [{'PNo': no.get(i, 0), 'Pvalue': val.get(i, 0)} for i in rng]
    if op in NONE_PUT:
        return NONE_PUT[op], []
    raise KeyError(op)


class Handler(http.server.BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.1'

    def do_POST(self):
        op = self.headers.get('SOAPAction', '').strip('"').rpartition('#')[2]
        body = ET.fromstring(self.rfile.read(int(self.headers['Content-Length']))).find(ENV + 'Body')
        ids = {e.get('id'): e for e in body.iter() if e.get('id')}
        try:
            with lock:
                r = call(op, [decode(c, ids) for c in body[0]])
            out, code = '<q1:%sResponse xmlns:q1="%s">%s</q1:%sResponse>' % (
                op, OPS, encode('return', *r) if r else '', op), 200
        except Exception as ex:
            out, code = ('<soap:Fault><faultcode>soap:Client</faultcode><faultstring>%s</faultstring></soap:Fault>'
                         % escape('%s: %r' % (op, ex))), 500
        data = ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s" xmlns:soapenc="%s" xmlns:xsi="%s" '
                'xmlns:xsd="http://www.w3.org/2001/XMLSchema" xmlns:t="%s"><soap:Body soap:encodingStyle="%s">%s'
                '</soap:Body></soap:Envelope>' % (ENV[1:-1], ENC[1:-1], XSI[1:-1], TYPES, ENC[1:-1], out)).encode()
        self.send_response(code)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    server = http.server.ThreadingHTTPServer(('127.0.0.1', int(sys.argv[1])), Handler)
    print('station manager listening on 127.0.0.1:%d' % server.server_port, flush=True)
    server.serve_forever()
