#!/usr/bin/env python3
"""Stand-in for SQL Server, not the real server: a small TDS 7.4 server on 127.0.0.1 that
answers the part of the protocol SqlClient uses to log in and run a statement, plain or with
parameters, and hands each statement to SQLite, answering with the real row count.

Use: sqlserver.py PORT DATABASE_FILE
A new DATABASE_FILE is created from src/sql/MASTER_DW.sql. Queries that return rows are not
supported.
"""
import os
import socketserver
import sqlite3
import struct
import sys

ESQUEMA = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "src", "sql", "MASTER_DW.sql")


def b_varchar(texto):
    return bytes([len(texto)]) + texto.encode("utf-16-le")


def envchange(tipo, novo, antigo):
    corpo = bytes([tipo]) + novo + antigo
    return b"\xe3" + struct.pack("<H", len(corpo)) + corpo


def done(token, status, comando, linhas):
    return struct.pack("<BHHQ", token, status, comando, linhas)


def prelogin():
    # VERSION, ENCRYPTION = not supported, INSTOPT, THREADID, MARS
    opcoes = [(0, b"\x0f\x00\x07\xd0\x00\x00"), (1, b"\x02"), (2, b"\x00"), (3, b"\x00" * 4), (4, b"\x00")]
    cabecalho, dados = b"", b""
    for token, valor in opcoes:
        cabecalho += struct.pack(">BHH", token, len(opcoes) * 5 + 1 + len(dados), len(valor))
        dados += valor
    return cabecalho + b"\xff" + dados


def login():
    ack = b"\x01" + bytes.fromhex("74000004") + b_varchar("SQL Server stand-in") + bytes([15, 0, 0, 0])
    return (envchange(1, b_varchar("MASTER_DW"), b_varchar("master"))
            + envchange(7, b"\x05" + bytes.fromhex("0904d00034"), b"\x00")
            + envchange(4, b_varchar("4096"), b_varchar("4096"))
            + b"\xad" + struct.pack("<H", len(ack)) + ack
            + done(0xFD, 0, 0, 0))


def erro(mensagem):
    texto = mensagem.encode("utf-16-le")
    corpo = (struct.pack("<iBBH", 50000, 1, 16, len(mensagem)) + texto
             + b_varchar("stand-in") + b_varchar("") + struct.pack("<i", 1))
    return b"\xaa" + struct.pack("<H", len(corpo)) + corpo


def ler_rpc(dados):
    """sp_executesql: the statement, the declarations, then the values (NVARCHAR only)."""
    pos = struct.unpack_from("<I", dados)[0]
    tamanho = struct.unpack_from("<H", dados, pos)[0]
    pos += 2 + (2 if tamanho == 0xFFFF else tamanho * 2) + 2
    parametros = []
    while pos < len(dados):
        nome = dados[pos + 1:pos + 1 + dados[pos] * 2].decode("utf-16-le")
        pos += 1 + dados[pos] * 2 + 1
        if dados[pos] != 0xE7:
            raise ValueError("tipo de parâmetro não suportado: 0x%02x" % dados[pos])
        tamanho = struct.unpack_from("<H", dados, pos + 8)[0]
        pos += 10
        valor = None
        if tamanho != 0xFFFF:
            valor = dados[pos:pos + tamanho].decode("utf-16-le")
            pos += tamanho
        parametros.append((nome, valor))
    return parametros[0][1], {nome.lstrip("@"): valor for nome, valor in parametros[2:]}


class Sessao(socketserver.BaseRequestHandler):
    def receber(self, tamanho):
        dados = b""
        while len(dados) < tamanho:
            parte = self.request.recv(tamanho - len(dados))
            if not parte:
                return None
            dados += parte
        return dados

    def ler_mensagem(self):
        mensagem = b""
        while True:
            cabecalho = self.receber(8)
            if cabecalho is None:
                return None, None
            mensagem += self.receber(struct.unpack(">H", cabecalho[2:4])[0] - 8)
            if cabecalho[1] & 0x01:
                return cabecalho[0], mensagem

    def enviar(self, corpo):
        self.request.sendall(struct.pack(">BBHHBB", 0x04, 0x01, len(corpo) + 8, 0, 1, 0) + corpo)

    def executar(self, dados, rpc):
        """Answers a plain batch (DONE) or an sp_executesql call (DONEINPROC), or the error."""
        final = 0xFF if rpc else 0xFD
        try:
            comando, parametros = ler_rpc(dados) if rpc else (dados[struct.unpack_from("<I", dados)[0]:].decode("utf-16-le"), {})
            linhas = max(self.banco.execute(comando, parametros).rowcount, 0)
        except (sqlite3.Error, ValueError) as ex:
            return erro(str(ex)) + done(final, 0x02, 0, 0)
        return done(final, 0x10, 0xC5, linhas)

    def handle(self):
        self.banco = sqlite3.connect(BANCO, isolation_level=None)
        while True:
            tipo, dados = self.ler_mensagem()
            if tipo is None:
                break
            if tipo == 0x12:
                self.enviar(prelogin())
            elif tipo == 0x10:
                self.enviar(login())
            elif tipo == 0x01:
                self.enviar(self.executar(dados, False))
            elif tipo == 0x03:
                self.enviar(self.executar(dados, True) + b"\x79" + struct.pack("<i", 0) + done(0xFE, 0, 0, 0))
        self.banco.close()


if __name__ == "__main__":
    porta, BANCO = int(sys.argv[1]), sys.argv[2]
    if not os.path.exists(BANCO):
        with open(ESQUEMA) as esquema, sqlite3.connect(BANCO) as banco:
            banco.executescript(esquema.read())
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    servidor = socketserver.ThreadingTCPServer(("127.0.0.1", porta), Sessao)
    servidor.daemon_threads = True
    print("SQL Server stand-in em 127.0.0.1,%d" % porta, flush=True)
    servidor.serve_forever()
