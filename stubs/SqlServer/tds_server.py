#!/usr/bin/env python3
"""Stand-in for Microsoft SQL Server, which cannot run here.

A small server on 127.0.0.1 that speaks the part of TDS 7.4 that Mono's System.Data.SqlClient uses
(prelogin without encryption, login, SQL batch, sp_executesql RPC with int, tinyint, bigint, nvarchar
and image parameters, messages over several packets) and runs the SQL on a SQLite file, with the
parameters bound by their @names. Rows go back typed from the tables' declared types (COUNT and MAX
as int), row counts in DONE, and SQL errors as ERROR tokens. A new database file gets the project's
schema (src/Schema.sql).

Usage: python3 tds_server.py PORT DATABASE.sqlite [SCHEMA.sql]
"""
import os
import re
import socket
import sqlite3
import struct
import sys
import threading

COLLATION = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])
PACKET = 4096


def ucs2(s):
    return s.encode('utf-16-le')


def b_varchar(s):
    return bytes([len(s)]) + ucs2(s)


def us_varchar(s):
    return struct.pack('<H', len(s)) + ucs2(s)


def done(status=0, rowcount=0):
    return b'\xFD' + struct.pack('<HHQ', status, 0, rowcount)


def error(number, message):
    body = struct.pack('<iBB', number, 1, 16) + us_varchar(message) + b_varchar('TdsStandIn') + b_varchar('') + struct.pack('<i', 1)
    return b'\xAA' + struct.pack('<H', len(body)) + body


def read_message(sock):
    """Joins the packets of one message (until the end-of-message bit) and returns (type, body)."""
    body = b''
    while True:
        header = recv_exact(sock, 8)
        kind, status, length = struct.unpack('>BBH', header[:4])
        body += recv_exact(sock, length - 8)
        if status & 0x01:
            return kind, body


def recv_exact(sock, n):
    data = b''
    while len(data) < n:
        chunk = sock.recv(n - len(data))
        if not chunk:
            raise EOFError
        data += chunk
    return data


def send_message(sock, payload):
    chunks = [payload[i:i + PACKET - 8] for i in range(0, len(payload), PACKET - 8)] or [b'']
    for i, chunk in enumerate(chunks):
        status = 0x01 if i == len(chunks) - 1 else 0x00
        sock.sendall(struct.pack('>BBHHBB', 0x04, status, len(chunk) + 8, 0, (i + 1) & 0xFF, 0) + chunk)


def prelogin_reply():
    options = [(0, bytes([11, 0, 0x0C, 0x38, 0, 0])), (1, b'\x02')]  # version, ENCRYPT_NOT_SUP
    head, data = b'', b''
    for token, value in options:
        head += struct.pack('>BHH', token, 5 * len(options) + 1 + len(data), len(value))
        data += value
    return head + b'\xFF' + data


def login_database(body):
    """The database that a LOGIN7 request names (ibDatabase and cchDatabase at offset 68), else master."""
    offset, length = struct.unpack('<HH', body[68:72])
    return body[offset:offset + 2 * length].decode('utf-16-le') or 'master'


def login_reply(database):
    ack = bytes([1]) + struct.pack('>I', 0x74000004) + b_varchar('TdsStandIn') + bytes([11, 0, 0, 0])
    collation = bytes([7, 5]) + COLLATION + b'\x00'
    db = bytes([1]) + b_varchar(database) + b_varchar('master')
    return (b'\xE3' + struct.pack('<H', len(db)) + db + b'\xAD' + struct.pack('<H', len(ack)) + ack
            + b'\xE3' + struct.pack('<H', len(collation)) + collation + done())


def skip_all_headers(body):
    return body[struct.unpack('<I', body[:4])[0]:]


def read_param(p, i):
    """One RPC parameter: returns (name, value, next index)."""
    n = p[i]
    name = p[i + 1:i + 1 + 2 * n].decode('utf-16-le')
    i += 2 + 2 * n  # name, status byte
    kind = p[i]
    i += 1
    if kind == 0x26:  # INTN: int, tinyint, bigint
        i += 1
        length = p[i]
        raw = p[i + 1:i + 1 + length]
        return name, (int.from_bytes(raw, 'little', signed=length != 1) if length else None), i + 1 + length
    if kind == 0xE7:  # nvarchar
        maxlen = struct.unpack('<H', p[i:i + 2])[0]
        i += 2 + 5
        if maxlen == 0xFFFF:  # PLP
            total = struct.unpack('<Q', p[i:i + 8])[0]
            i += 8
            raw = None
            if total != 0xFFFFFFFFFFFFFFFF:
                raw = b''
                while True:
                    length = struct.unpack('<I', p[i:i + 4])[0]
                    i += 4
                    if length == 0:
                        break
                    raw += p[i:i + length]
                    i += length
        else:
            length = struct.unpack('<H', p[i:i + 2])[0]
            i += 2
            raw = None if length == 0xFFFF else p[i:i + length]
            i += 0 if raw is None else length
        return name, (None if raw is None else raw.decode('utf-16-le')), i
    if kind == 0x22:  # image
        i += 4
        length = struct.unpack('<i', p[i:i + 4])[0]
        i += 4
        if length < 0:
            return name, None, i
        return name, p[i:i + length], i + length
    raise ValueError('parameter type 0x%02X is not supported' % kind)


def read_rpc(body):
    """sp_executesql: returns the statement and its parameters by name."""
    p = skip_all_headers(body)
    i = 2 + (2 if struct.unpack('<H', p[:2])[0] == 0xFFFF else 2 * struct.unpack('<H', p[:2])[0])
    i += 2  # option flags
    values = []
    while i < len(p):
        name, value, i = read_param(p, i)
        values.append((name, value))
    statement = values[0][1]
    return statement, {name.lstrip('@'): value for name, value in values[2:]}


class Database:
    def __init__(self, path):
        self.path = path

    def declared_types(self, conn, sql):
        types = {}
        for table in re.findall(r'\bfrom\s+(\w+)', sql, re.I):
            for row in conn.execute('PRAGMA table_info(%s)' % table):
                types[row[1].lower()] = row[2].lower()
        return types

    def run(self, conn, sql, params):
        """Runs one statement; returns the token stream of its answer."""
        try:
            cursor = conn.execute(sql, params)
            rows = cursor.fetchall()
        except sqlite3.Error as ex:
            return error(50000, str(ex)) + done(0x02)
        if cursor.description is None:
            return done(0x10, max(cursor.rowcount, 0))
        declared = self.declared_types(conn, sql)
        kinds = []
        for index, column in enumerate(cursor.description):
            kind = declared.get(column[0].lower(), '')
            if not kind:
                sample = next((r[index] for r in rows if r[index] is not None), 0)
                kind = 'image' if isinstance(sample, bytes) else 'nvarchar' if isinstance(sample, str) else 'int'
            kinds.append('image' if 'image' in kind or 'blob' in kind else 'nvarchar' if 'char' in kind or 'text' in kind else 'int')
        meta = b'\x81' + struct.pack('<H', len(kinds))
        for column, kind in zip(cursor.description, kinds):
            meta += struct.pack('<IH', 0, 1)
            if kind == 'int':
                meta += b'\x26\x04'
            elif kind == 'nvarchar':
                meta += b'\xE7\x40\x1F' + COLLATION
            else:
                meta += b'\x22' + struct.pack('<I', 0x7FFFFFFF) + b'\x01' + us_varchar('t')
            meta += b_varchar(column[0] if not column[0].lower().startswith(('count(', 'max(')) else '')
        data = b''
        for row in rows:
            data += b'\xD1'
            for kind, value in zip(kinds, row):
                if kind == 'int':
                    data += b'\x00' if value is None else b'\x04' + struct.pack('<i', int(value))
                elif kind == 'nvarchar':
                    data += b'\xFF\xFF' if value is None else struct.pack('<H', len(ucs2(str(value)))) + ucs2(str(value))
                else:
                    if isinstance(value, str):
                        value = value.encode('utf-8')
                    data += b'\x00' if value is None else b'\x10' + b'\x00' * 24 + struct.pack('<i', len(value)) + value
        return meta + data + done(0x10, len(rows))

    def serve(self, sock):
        conn = sqlite3.connect(self.path, timeout=10, isolation_level=None)
        try:
            while True:
                kind, body = read_message(sock)
                if kind == 0x12:
                    send_message(sock, prelogin_reply())
                elif kind == 0x10:
                    send_message(sock, login_reply(login_database(body)))
                elif kind == 0x01:
                    send_message(sock, self.run(conn, skip_all_headers(body).decode('utf-16-le'), {}))
                elif kind == 0x03:
                    try:
                        statement, params = read_rpc(body)
                        reply = self.run(conn, statement, params)
                    except ValueError as ex:
                        reply = error(50000, str(ex)) + done(0x02)
                    send_message(sock, reply)
                elif kind == 0x06:
                    send_message(sock, done(0x20))
        except (EOFError, ConnectionError):
            pass
        finally:
            conn.close()
            sock.close()


def main():
    port, path = int(sys.argv[1]), sys.argv[2]
    schema = sys.argv[3] if len(sys.argv) > 3 else os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', '..', 'src', 'Schema.sql')
    if not os.path.exists(path):
        with open(schema, encoding='utf-8') as f:
            sqlite3.connect(path).executescript(f.read())
    database = Database(path)
    server = socket.socket(socket.AF_INET, socket.SOCK_STREAM)
    server.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    server.bind(('127.0.0.1', port))
    server.listen(5)
    print('listening on 127.0.0.1:%d, database %s' % (port, path), flush=True)
    while True:
        client, _ = server.accept()
        threading.Thread(target=database.serve, args=(client,), daemon=True).start()


if __name__ == '__main__':
    main()
